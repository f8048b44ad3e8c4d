namespace Welririx.Billing
{
    using System;

    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Core.MetaData;
    using Welririx.UI.Web;
    using Welririx.UI.Web.Controls;

    /// <summary>
    /// Summary description for GrantDelinquencyExtension.
    /// </summary>
    public class GrantDelinquencyExtension  : Page
    {

        #region Web Form Designer generated code

        /// <summary>
        /// Empty handler; all loading and saving for this page is driven by
        /// GrantDelinquencyExtensionApplet.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e) 
        {
        }


        /// <summary>
        /// InitializeComponent runs before base.OnInit so that Page_Load is already attached to
        /// Load when the page lifecycle starts.
        /// </summary>
        protected override void OnInit(EventArgs e) 
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }


        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {    
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion
    }
}
