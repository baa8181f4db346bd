//System
//Mvvm
using MvvmHelpers;
using MvvmHelpers.Commands;
//AXLE
using CalroRa.Models;
using Xamarin.Forms;
using CalroRa.Helpers;
using CalroRa.Models.DTOs;
using CalroRa.Enums;
using CalroRa.Models.Tables;

namespace CalroRa.ViewModels
{
	/// <summary>
	/// Backs the arrive popup with two bindable captions, both filled by the constructor from the
	/// current-language label lookup.
	/// </summary>
	public class ActionArrivePopupViewModel : BaseViewModel
	{
		private string arriveLbl;

		public string ArriveLbl
		{
			get { return arriveLbl; }
			set
			{
				SetProperty(ref arriveLbl, value);
			}
		}

		private string submitLbl;

		public string SubmitLbl
		{
			get { return submitLbl; }
			set
			{
				SetProperty(ref submitLbl, value);
			}
		}

		public ActionArrivePopupViewModel()
		{
			setLabels();
		}

		/// <summary>
		/// Calling this again re-reads both labels; SetProperty raises change notification only
		/// when a label text actually differs.
		/// </summary>
		public void setLabels()
		{
			ArriveLbl = AppHelper.getCurLngLbl("Arrive");
			SubmitLbl = AppHelper.getCurLngLbl("Submit");
		}
	}
}
