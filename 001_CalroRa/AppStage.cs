// Build stage only: the static members of App that the non-UI code reads, while App.xaml.cs is still on the
// not-yet-built list of CalroRa.csproj. Deleted when App joins the build.
using System.Collections.Generic;
using CalroRa.Data;
using CalroRa.Interfaces;
using CalroRa.Models.DB;
using CalroRa.Models.Tables;

namespace CalroRa
{
    public partial class App : Xamarin.Forms.Application
    {
        public static DB Database;
        public static IAXLEService AXLEService;
        public static string Mode;
        public static string DockOption;
        public static SYTATIAActivity CurrentActivity;
        public static IGPS GPS;
        public static Dictionary<string, string> CurrentLanguageLbls;
        public static string TransferOperation;
        public static bool VerifyAccessToken;
        public static ConnectionSettings ActiveConnection;
        public static bool InBackground;
    }
}
