/*
 * Answers licence questions from a shared Common object that holds the login state and the licence
 * response. Most lookups read modules or extra data from that response, and the rest pass the call
 * on to Common. The Common instance is set in the constructor and is replaced by the lcCommon of
 * the form that DoLogin or ShowInfo creates. The lookups need LicenseResponse to be populated
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using LicenseCheckerClientNET;
using LicenseCheckerCommon;

namespace LicenseCheckerClientNET
{
    public class Utils
    {
        /// <summary>
        /// This shared state is read by every member, and DoLogin and ShowInfo replace it.
        /// </summary>
        private Common m_Common;

        public Common Common
        {
            get { return m_Common; }
        }

        public void DoLogin(string p_ProductName, string p_ProductVersion, string p_EnvironmentData, bool productWithReleases = false)
        {
            frm_Login login = new frm_Login(p_ProductName, p_ProductVersion, p_EnvironmentData, productWithReleases);
            // The form is only constructed here, not shown, so m_Common takes whatever lcCommon
            // the constructor left.
            this.m_Common = login.lcCommon;
        }

        public void ShowInfo(string p_ProductName, string p_ProductVersion, string p_EnvironmentData, bool productWithReleases = false)
        {
            frm_Info obj = new frm_Info(p_ProductName, p_ProductVersion, p_EnvironmentData, productWithReleases);
            obj.CenterWindow();
            obj.ShowDialog();

            // This is read only after ShowDialog returns, so it holds the form's state once the
            // dialog has closed.
            this.m_Common = obj.lcCommon;
        }

        public Utils(Common p_Common)
        {
            this.m_Common = p_Common;
        }

        public bool DoLogout()
        {
            // The registry is cleared only when logged in; otherwise nothing changes and the
            // method returns false.
            if (m_Common.loginOk == true)
            {
                m_Common.ClearLicenseRegistry();
                m_Common.loginOk = false;
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool IsModuleEnabled(string p_ModuleName)
        {
            // The match ignores case, so "reports" matches a module named "Reports".
            return m_Common.LicenseResponse.EnabledModules.Any(p => p.ModuleName.Equals(p_ModuleName, StringComparison.OrdinalIgnoreCase));
        }

        public string GetExtraData(string p_ExtraDataName)
        {
            // A missing name yields an empty string, so callers cannot tell an absent entry from
            // an empty value.
            return m_Common.LicenseResponse.extraData.FirstOrDefault(p => p.Name.Equals(p_ExtraDataName, System.StringComparison.OrdinalIgnoreCase))?.Value ?? string.Empty;
        }

        public string GetModuleExtraData(string p_ExtraDataName, string p_ModuleName)
        {
            return m_Common.LicenseResponse.extraData.FirstOrDefault(p => p.Name.Equals(p_ExtraDataName, System.StringComparison.OrdinalIgnoreCase)
                                                                && p.ModuleName.Equals(p_ModuleName, StringComparison.OrdinalIgnoreCase))?.Value ?? string.Empty;
        }

        public string[] GetModuleExtraData(string[] p_ExtraDataName, string[] p_ModuleName, int LicenseID)
        {
            // Select is lazy, so this projection runs again on each FirstOrDefault below. It
            // changes the items, giving any empty module name the value "Generale" so those
            // entries can be matched by that name.
            IEnumerable<LicenseCheckerCommon.ExtraData> s = m_Common.GetExtraDataList(LicenseID).Select(e =>
            {
                if (string.IsNullOrEmpty(e.ModuleName))
                    e.ModuleName = "Generale";
                
                return e;
            });

            List<string> res = new List<string>();
            // The two arrays are paired by index, so p_ModuleName must be at least as long as
            // p_ExtraDataName. For example, names {"A","B"} with modules {"Generale","X"} return
            // two values, with "" where there is no match.
            for (int i = 0; i < p_ExtraDataName.Length; i++)
            {
                res.Add(s.FirstOrDefault(p => p.Name.Equals(p_ExtraDataName[i], System.StringComparison.OrdinalIgnoreCase) && p.ModuleName.Equals(p_ModuleName[i], StringComparison.OrdinalIgnoreCase))?.Value ?? string.Empty);
            }

            return res.ToArray();
        }

        public bool IsRevoked()
        {
            return m_Common.Revoked;
        }

        public bool IsRevoked_Static()
        {
            return m_Common.Revoked;
        }

        public bool IsLoginOk()
        {
            return m_Common.loginOk;
        }

        public void ApplicationExit()
        {
            m_Common.ApplicationExit();
        }

        /// <summary>
        /// This writes the product fields onto the shared Common before the online check, so the
        /// change persists for later calls.
        /// </summary>
        private EsitoLC Test_LC(string p_ProductName, string p_ProductVersion, string p_EnvironmentData, string p_Username, string p_Password)
        {
            m_Common.ProductName = p_ProductName;
            m_Common.ProductVersion = p_ProductVersion;
            m_Common.EnvironmentData = p_EnvironmentData;
            return m_Common.CheckLicenseOnline(p_Username, p_Password);
        }

        public void InsertLog(string p_customMessage)
        {
            m_Common.InsertLog(p_customMessage);
        }
    }
}
