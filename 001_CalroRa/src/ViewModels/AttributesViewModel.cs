/*
 * Builds the data for the about screen. It deserializes the attribution list from the XML resource
 * embedded in the assembly that contains AttributionPage, reads device information through
 * AppHelper and fills the localized labels. All the work runs in the constructor. Attributions and
 * DeviceInfo are plain properties, so assigning them later raises no change notification.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using CalroRa.Helpers;
using CalroRa.Models.DTOs;
using CalroRa.Pages;
using MvvmHelpers;

namespace CalroRa.ViewModels
{
    public class AttributesViewModel : BaseViewModel
    {
        public List<AttributionDTO> Attributions { get; set; }
        public string DeviceInfo { get; set; }
        string deviceInfoLbl;
        public string DeviceInfoLbl { get { return deviceInfoLbl; } set { SetProperty(ref deviceInfoLbl, value, "DeviceInfoLbl"); } }
        string attributionsLbl;
        public string AttributionsLbl { get { return attributionsLbl; } set { SetProperty(ref attributionsLbl, value, "AttributionsLbl"); } }
        string nameLbl;
        public string NameLbl { get { return nameLbl; } set { SetProperty(ref nameLbl, value, "NameLbl"); } }
        string licenseLbl;
        public string LicenseLbl { get { return licenseLbl; } set { SetProperty(ref licenseLbl, value, "LicenseLbl"); } }
        public AttributesViewModel()
        {
            var assembly = typeof(AttributionPage).GetTypeInfo().Assembly;
            // The name must match the embedded resource exactly; if it is not found the stream is
            // null and the StreamReader constructor throws.
            Stream stream = assembly.GetManifestResourceStream("CalroRa.Attributions.xml");
            using (var reader = new StreamReader(stream))
            {
                // XmlSerializer expects the list's default root element, ArrayOfAttributionDTO,
                // unless the type overrides it.
                var serializer = new XmlSerializer(typeof(List<AttributionDTO>));
                this.Attributions = (List<AttributionDTO>)serializer.Deserialize(reader);
            }
            this.DeviceInfo = AppHelper.GetDeviceInfo();
            setLabels();
        }

        public void setLabels()
        {
            this.Title = AppHelper.getCurLngLbl("About");
            this.DeviceInfoLbl = AppHelper.getCurLngLbl("DeviceInfo");
            this.AttributionsLbl = AppHelper.getCurLngLbl("Attributions");
            this.NameLbl = AppHelper.getCurLngLbl("Name");
            this.LicenseLbl = AppHelper.getCurLngLbl("License");
        }
    }
}
