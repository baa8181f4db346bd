/*
 * Exposes two bindable properties for the authentication screen, TapToAuthLabel and MobileUserDTO,
 * which nothing here sets; setLabels, called from the constructor, sets only Title from the
 * "Deliver" label.
 */
using CalroRa.Helpers;
using CalroRa.Models.DTOs;
using MvvmHelpers;


namespace CalroRa.ViewModels
{
	class AuthenticationPageViewModel : BaseViewModel
    {
        string tapToAuthLabel;
        public string TapToAuthLabel { get { return tapToAuthLabel; } set { SetProperty(ref tapToAuthLabel, value, "TapToAuthLabel"); } }
        GetWorkerByUserDTO mobileUserDTO;
        public GetWorkerByUserDTO MobileUserDTO { get { return mobileUserDTO; } set { SetProperty(ref mobileUserDTO, value, "MobileUserDTO"); } }

        public AuthenticationPageViewModel()
        {
            setLabels();
        }

        public void setLabels()
        {
            this.Title = AppHelper.getCurLngLbl("Deliver");
        }

    }
}
