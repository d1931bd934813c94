/*
 * A page where the user enters the company name and service address. The constructor loads three
 * stored user-setting records and shows their text, decrypting the address. Register copies the
 * trimmed fields into Settings and saves the records, storing the address encrypted. It then opens
 * Login or RequestForm, depending on whether access was already requested, and takes itself off
 * the navigation stack. Cancel picks its target page from three Settings flags.
 * LoadGlobalParameters fetches one parameter for each enum name, inserts or updates the local copy
 * of each, and takes two day-window values into Settings.
 */
using System;
using System.Collections.Generic;
using GalroTo.BusinessEntities;
using GalroTo.BusinessLogic;
using GalroTo.Common;
using GalroTo.Helpers;
using GalroTo.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace GalroTo.views
{
    public partial class Register : ContentPage
    {
        readonly blEmployee m_blEmployee = new blEmployee();
        readonly blGlobalParameters m_blGlobalParameters = new blGlobalParameters();
        readonly blUserSetting m_blUserSetting = new blUserSetting();

        List<beGlobalParameters> listGP = new List<beGlobalParameters>();
        beUserSetting beCompanyName;
        beUserSetting beCompanyURL;
        beUserSetting beCompanyHTTPProtocol;
        /// <summary>
        /// Set while Cancel is navigating, so that a second tap during the awaited push is ignored.
        /// </summary>
        private bool stopFiringEvents;
        public Register ()
        {
            InitializeComponent ();
			// Records are looked up by the enum member's name. The handlers later change these
			// same objects and save them back.
			beCompanyName = m_blUserSetting.SelectOneTablebeUserSetting(g_enm_UserSettings.CompanyName.ToString());
			beCompanyURL = m_blUserSetting.SelectOneTablebeUserSetting(g_enm_UserSettings.CompanyURL.ToString());
			beCompanyHTTPProtocol = m_blUserSetting.SelectOneTablebeUserSetting(g_enm_UserSettings.CompanyHTTPProtocol.ToString());
			CompanyName.Text = beCompanyName.Text;
			// The address is stored encrypted. Encrypt in the register handler uses the same true
			// flag, so the value round-trips.
			CompanyServiceIP.Text = CommonFunctions.Decrypt(beCompanyURL.Text, true);
        }
		private async void OnRegisterButtonClicked(object sender, EventArgs e)
		{
			try
			{
				if (!string.IsNullOrEmpty(CompanyName.Text) && !string.IsNullOrEmpty(CompanyServiceIP.Text))
				{
					Settings.IsRegisterIn = true;
					Settings.CompanyName = CompanyName.Text.Trim();
					// The protocol record is saved as it was loaded. Nothing on this page changes
					// it.
					m_blUserSetting.SaveTablebeUserSetting(beCompanyHTTPProtocol);

					beCompanyName.Scope = g_enm_UserSettings.CompanyName.ToString();
					beCompanyName.Name = g_enm_UserSettings.CompanyName.ToString();
					beCompanyName.Description = string.Empty;
					beCompanyName.Text = Settings.CompanyName;
					beCompanyName.InterfaceType = g_enm_InterfaceType.Text.ToString();
					beCompanyName.ChangedDate = DateTime.Now;
					beCompanyName.ChangedBy = Settings.Emp_Id;
					m_blUserSetting.SaveTablebeUserSetting(beCompanyName);

					Settings.CompanyServiceIP = CompanyServiceIP.Text.Trim();
					// The same trimmed text becomes both the service IP and the service URL.
					Settings.CompanyServiceURL = CompanyServiceIP.Text.Trim();
					beCompanyURL.Scope = g_enm_UserSettings.CompanyURL.ToString();
					beCompanyURL.Name = g_enm_UserSettings.CompanyURL.ToString();
					beCompanyURL.Description = string.Empty;
					beCompanyURL.Text = CommonFunctions.Encrypt(Settings.CompanyServiceIP, true);
					beCompanyURL.InterfaceType = g_enm_InterfaceType.Text.ToString();
					beCompanyURL.ChangedDate = DateTime.Now;
					beCompanyURL.ChangedBy = Settings.Emp_Id;
					m_blUserSetting.SaveTablebeUserSetting(beCompanyURL);

					// Clearing this makes Cancel and later routing treat the user as logged out
					// after a server change.
					Settings.IsLoginIn = false;


					if (Settings.AccessRequested)
					{
						await Navigation.PushAsync(new Login());
					}
					else
					{
						await Navigation.PushAsync(new RequestForm());
					}

					// After the push, the new page is last on the stack, so Count - 2 is this
					// page. For example, [Register] becomes [Register, Login], Count is 2, and
					// index 0 (Register) is removed, so Back can't return here.
					Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);

				}
				else
				{
					IsBusy = false;
					await DisplayAlert("", "Fields required", "OK");
				}
			}
			catch (Exception exp)
			{
				IsBusy = false;
				// Any exception from saving or navigating ends up here and is shown with its
				// message.
				await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Failed Connection", exp.Message, "Ok");
			}
		}

		private async void OnCancelButtonClicked(object sender, EventArgs e)
		{
			try
			{
				// The flag is set before the first await and cleared at the end or in the catch.
				// Taps made while a push is pending do nothing.
				if (!stopFiringEvents)
				{
					stopFiringEvents = true;
					// The non-short-circuit & still gives the same result as &&. With all three
					// flags set the target is Options. With registered and access requested it is
					// Login. With registered only it is RequestForm. Otherwise a fresh Register
					// page replaces this one.
					if (Settings.IsLoginIn & Settings.IsRegisterIn & Settings.AccessRequested)
					{
						await Navigation.PushAsync(new Options());
						Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
					}
					else if (Settings.IsRegisterIn & Settings.AccessRequested)
					{
						await Navigation.PushAsync(new Login());
						Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
					}
					else if (Settings.IsRegisterIn)
					{
						await Navigation.PushAsync(new RequestForm());
						Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
					}
					else
					{
						await Navigation.PushAsync(new Register());
						Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
					}
					stopFiringEvents = false;
				}

			}
			catch (Exception exp)
			{

				await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(string.Empty, exp.Message, "Ok");
				stopFiringEvents = false;
			}
		}

		private async void LoadGlobalParameters()
		{
			string listGlobalParameters = string.Empty;
			// Cleared first, so that an error left by an earlier call does not count against this
			// fetch.
			Settings.Error = string.Empty;
			// Builds a quoted, comma-separated list of every enum name. For names A and B it gives
			// 'A', 'B'.
			foreach (g_enm_GlobalParameters enm_GlobalParameters in Enum.GetValues(typeof(g_enm_GlobalParameters)))
			{
				if (listGlobalParameters.Length == 0)
				{
					listGlobalParameters = "'" + enm_GlobalParameters.ToString() + "'";
				}
				else
				{
					listGlobalParameters += ", '" + enm_GlobalParameters.ToString() + "'";
				}
			}
			listGP = m_blGlobalParameters.SelectAll(listGlobalParameters, true);

			if (listGP.Count > 0 & Settings.Error.Length == 0)
			{
				foreach (beGlobalParameters beGP in listGP)
				{
					beGlobalParameters oDB_GP = m_blGlobalParameters.SelectOneTablebeGlobalParametersById(beGP.Global_IdElretix);
					// A negative id from the local lookup means the parameter isn't stored yet, so
					// it is inserted. Otherwise the local key is copied onto the fetched item
					// before it is updated.
					if (oDB_GP.Global_IdElretix < 0)
					{
						m_blGlobalParameters.InsertTableGlobalParameters(beGP);
					}
					else
					{
						beGP.Global_Id = oDB_GP.Global_Id;
						m_blGlobalParameters.UpdateTableGlobalParameters(beGP);
					}

					if (beGP.Scope == g_enm_GlobalParameters.OPT_MA_ShowDataDaysBack.ToString())
					{
						// Convert.ToInt32 gives 0 for null text and throws on non-numeric text.
						Settings.ShowDataDaysBack = Convert.ToInt32(beGP.Text);
					}

					if (beGP.Scope == g_enm_GlobalParameters.OPT_MA_ShowDataDaysNext.ToString())
					{
						Settings.ShowDataDaysNext = Convert.ToInt32(beGP.Text);
					}
				}
			}
			else
			{
				// Shown when the fetch returns nothing or Settings.Error was set during it.
				await DisplayAlert("Server offline", "Server does not respond, try again later", "OK");
			}
		}
	}
}
