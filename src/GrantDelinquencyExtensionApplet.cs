/*
 * Drives a modal page for granting an extension on an account delinquency. SetDefaultValues
 * registers the delinquency component in CompList under m_CompId_AccountDelinquency, and both
 * InitView and OnClickSave fetch that same component by that id, so it is the state the methods
 * share. InitView loads the delinquency by key, chooses a window title from its collections and
 * lien keys, and opens the page in a modal window. OnClickSave range-checks the extension days,
 * grants the extension and closes the modal, while OnClickClose closes it through the cancel path.
 * If the component is missing from CompList, InitView and OnClickSave return a Retry result
 * instead of throwing.
 */
namespace Welririx.Billing
{
    using System;

    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Core.MetaData;
    using Welririx.UI.Web;
    using Welririx.UI.Web.Controls;


    /// <summary>
    /// Applet for granting an extension on an account delinquency.
    /// </summary>
    public class GrantDelinquencyExtensionApplet : ChildVisualApplet
    {
        #region Private / Protected Members

        private const String m_sProductFamily = "Billing";

        private const String m_Moniker_AccountDelinquency = "Welririx.Billing.AccountDelinquency";
        /// <summary>
        /// This id is the lookup key shared by SetDefaultValues, InitView and OnClickSave, so
        /// changing it in one place breaks the lookups in the others.
        /// </summary>
        private const String m_CompId_AccountDelinquency = "AccountDelinquency";

        protected override string PageUrl
        {
            // Page opened by InitView through OpenModalWindow.
            get { return base.PagePath + "/GrantDelinquencyExtension.aspx"; }
        }

        #endregion

        #region ResultCodes

        /// <summary>
        /// ResultCodes specific to this Applet and the ASPX.
        /// </summary>
        public struct ResultCodesApplet
        {
            public const long NULLComponentInCompList = 0; // Could not find component in Component List.
            public const long FAILEDOperation = 1; // A Failed operation.
        }

        #endregion

        #region Constructor


        /// <summary>
        /// Constructor
        /// </summary>
        public GrantDelinquencyExtensionApplet()
        {
        }

        #endregion

        #region Public Methods

        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
        }

        #endregion

        #region Applet Methods

        /// <summary>
        /// Loads the account delinquency and opens the extension page in a modal window.
        /// </summary>
        /// <param name="nKey">Key of the account delinquency</param>
        /// <returns>The <see cref="Result">Result</see> of the operation</returns>
        public Result InitView(int nKey)
        {
            Result result = Result.Success;

            // Get delinquency data object 
            IAccountDelinquency oAccountDelinquency = (IAccountDelinquency)CompList.GetByID(m_CompId_AccountDelinquency);
            if (oAccountDelinquency != null)
            {
                oAccountDelinquency.AccountDelinquencyKey = nKey;
                // Results are accumulated with +=, so a failed load still flows into the value
                // returned below.
                result += oAccountDelinquency.LoadByKey();
                // A window opens only when the load succeeded and found data; an unknown key
                // returns the load result and shows nothing.
                if (result.IsSuccess && ! result.IsNoDataFound)
                {
                    string title = NullDefault.StringDefault;
                    // Collections take precedence over liens, and keys of 1 or less are treated as
                    // absent; with CollectionsKey 5 and an address lien key of 3 the title is
                    // TitleCollections.
                    if (oAccountDelinquency.Collections.CollectionsKey > 1)
                    {
                        title = LoadLocalString("TitleCollections");
                    }
                    else if (oAccountDelinquency.AddressLien.LienKey > 1 || oAccountDelinquency.ParcelLien.LienKey > 1)
                    {
                        title = LoadLocalString("TitleLien");
                    }
                    else
                    {
                        title = LoadLocalString("TitleDelinquency");
                    }

                    // The window size is passed as fixed numbers together with the title chosen
                    // above.
                    result += this.OpenModalWindow(PageUrl, 336, 375, title);
                }
            }
            else
            {
                // A missing component is reported as a Retry result rather than an exception.
                result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Retry, "AccountDelinquency Object is null in InitView.");
            }

            return result;
        }

        /// <summary>
        /// Sets the default values and initializes components.
        /// </summary>
        /// <returns>The <see cref="Result">Result</see> of the operation.</returns>
        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;
            result += base.SetDefaultValues();
            // The component is added only when base defaults succeed, so after a base failure the
            // later lookups find nothing and report NULLComponentInCompList.
            if (result.IsSuccess)
            {
                CompList.Add(NewComponent(m_Moniker_AccountDelinquency, CurrentUser), m_CompId_AccountDelinquency);
            }

            return result;
        }

        /// <summary>
        /// Performs the initial load.
        /// </summary>
        /// <returns>The <see cref="Result">Result</see> of the operation.</returns>
        protected override Result InitialLoad()
        {
            Result result = Result.Success;

            result += base.InitialLoad();

            return result;
        }

        /// <summary>
        /// Called when Save is clicked.
        /// </summary>
        /// <returns>The <see cref="Result">Result</see> of the operation.</returns>
        public Result OnClickSave()
        {
            Result result = Result.Success;
            bool bValid = true;

            // When page validation fails, nothing is saved or closed and the result stays Success.
            if (ValidatePageControls())
            {
                // Get delinquency data object
                IAccountDelinquency oAccountDelinquency = (IAccountDelinquency)CompList.GetByID(m_CompId_AccountDelinquency);
                if (oAccountDelinquency != null)
                {
                    // An unchanged object skips the grant but still falls through to close the
                    // window.
                    if (oAccountDelinquency.IsDirty())
                    {
                        // The allowed range is 0 to 999 inclusive; 1000 or -1 shows a warning and
                        // clears bValid.
                        if (oAccountDelinquency.ExtensionDays < 0 || oAccountDelinquency.ExtensionDays > 999)
                        {
                            result += this.OpenMessageBox("Extension days must be within 0 - 999.", CmdShowMessageBox.MessageBoxType.Warning);
                            bValid = false;
                        }
                        else
                        {
                            result += oAccountDelinquency.GrantExtension(oAccountDelinquency.ExtensionDays);
                        }
                    }

                    // After a range warning the modal stays open so the user can correct the
                    // value.
                    if (bValid)
                    { 
                        if (result.IsSuccess)
                        {
                            result += this.CloseModalView();
                        }
                        else
                        {
                            // A failed grant still closes the window, using the same cancel
                            // arguments as OnClickClose.
                            result = result + 
                                this.CloseModalView(true, "Cancel");
                        }
                    }
                }
                else
                {
                    result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Retry, "DelinquencyHistory or Account Delinquency Object is null in OnClickSave.");
                }
            }

            return result;
        }

        public Result OnClickClose()
        {
            Result result = Result.Success;

            // Closes without saving anything, whatever the state of the component.
            result = result +
                this.CloseModalView(true, "Cancel");

            return result;
        }

        #endregion
    }
}
