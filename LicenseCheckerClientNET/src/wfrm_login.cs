using System;
using LicenseCheckerCommon.CommonClasses;

namespace LicenseCheckerClientNET
{
    public class wfrm_login
    {
        /// <summary>
        /// Null until openLoginForm runs. logout, info, InsertLog and ApplicationExit dereference
        /// it, so they need a prior login call.
        /// </summary>
        frm_Login dlg;
        /// <summary>
        /// Set only when info shows the form, so isrevoked needs an earlier info call that returned
        /// true.
        /// </summary>
        frm_Info dlg_info;

        /// <summary>
        /// Opens the login form. Note that the call is blocking; this function doesn't return until the login 
        /// procedure is finished, either by successful login or by cancelling the procedure.
        /// Note also that success does not necessarily mean that the license is valid: it only depends if 
        /// username/password are correct. Therefore, if the user was able 
        /// to successfully log in, it doesn't mean that
        /// the license is OK: the license could be revoked / expired / etc.
        /// </summary>
        /// <param name="productName"></param>
        /// <param name="productVersion"></param>
        /// <param name="environmentData"></param>
        /// <returns></returns>
        public LicenseCheckerCommon.Common openLoginForm(string productName, string productVersion, string environmentData)
        {
            return openLoginForm(productName, productVersion, environmentData, false);
        }

        public LicenseCheckerCommon.Common openLoginForm(string productName, string productVersion, string environmentData, Boolean productWithReleases)
        {
            // No ShowDialog is called here, so the login run by the constructor must be finished,
            // with its result in lcCommon, by the time it returns.
            dlg = new frm_Login(productName, productVersion, environmentData, productWithReleases);

            // Mark the login as cancelled
            if (!dlg.lcCommon.loginOk)
            {
                // This runs for every login that did not succeed, not only an explicit cancel. It
                // replaces any LicenseResponse with the ID that marks cancellation.
                dlg.lcCommon.LicenseResponse = new LicenseResponse() { LicenseID = "CPAK_CANCEL_LOGIN" };
            }

            return dlg.lcCommon;
        }

        /// <summary>
        /// Logs out the current user.
        /// </summary>
        public bool logout()
        {
            return this.dlg.lcUtils.DoLogout();
        }

        /// <summary>
        /// Opens the information form. Note that the call doesn't return until the form is closed by the user.
        /// </summary>
        public bool info(string productName, string productVersion, string environmentData)
        {
            return info(productName, productVersion, environmentData, false);
        }

        /// <summary>
        /// Opens the information form if the user is logged in.
        /// </summary>
        /// <param name="productName"></param>
        /// <param name="productVersion"></param>
        /// <param name="environmentData"></param>
        /// <param name="productWithReleases">indicates wether the product works with sequential version released</param>
        /// <returns>true if the user is logged in and the form was shown, false otherwise</returns>
        public bool info(string productName, string productVersion, string environmentData, Boolean productWithReleases)
        {
            if (dlg.lcCommon.loginOk)
            {
                dlg_info = new frm_Info(productName, productVersion, environmentData, productWithReleases);
                dlg_info.ShowDialog();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Use this function after info() has returned and check if the license has been revoked.
        /// </summary>
        /// <returns>true if the current license has been revoked.</returns>
        public bool isrevoked()
        {
            // Revocation is read from the info form's state, not the login dialog's.
            return dlg_info.lcCommon.Revoked;
        }

        public void InsertLog(string p_customMessage)
        {
            this.dlg.lcCommon.InsertLog(p_customMessage);
        }

        public void ApplicationExit()
        {
            this.dlg.lcCommon.ApplicationExit();
        }


    }
}
