// Stand-in for the in-house Welririx applet framework, which cannot be had here: only what the
// Welririx.Billing files call. Commands for the client are kept in ClientCommands for the host.
namespace Welririx.Core
{
    public enum ResultSeverity
    {
        Success,
        NoDataFound,
        Retry,
        Failure
    }

    /// <summary>
    /// Outcome of an operation; a sum keeps the worse severity and message, and the no-data mark.
    /// </summary>
    public class Result
    {
        public Result(object oSource, long nCode, ResultSeverity eSeverity, string sMessage)
        {
            Severity = eSeverity;
            Message = sMessage;
            IsNoDataFound = eSeverity == ResultSeverity.NoDataFound;
        }

        public static Result Success
        {
            get { return new Result(null, 0, ResultSeverity.Success, ""); }
        }

        public ResultSeverity Severity { get; private set; }
        public string Message { get; private set; }
        public bool IsNoDataFound { get; private set; }

        public bool IsSuccess
        {
            get { return Severity <= ResultSeverity.NoDataFound; }
        }

        public static Result operator +(Result oLeft, Result oRight)
        {
            Result oWorse = oRight.Severity > oLeft.Severity ? oRight : oLeft;
            return new Result(null, 0, oWorse.Severity, oWorse.Message) { IsNoDataFound = oLeft.IsNoDataFound || oRight.IsNoDataFound };
        }
    }
}

namespace Welririx.Core.MetaData
{
    public static class NullDefault
    {
        public const string StringDefault = "";
    }
}

namespace Welririx.Core.Business
{
    using System.Collections.Generic;

    public class ComponentList : Dictionary<string, object>
    {
        public void Add(object oComponent, string sId)
        {
            this[sId] = oComponent;
        }

        public object GetByID(string sId)
        {
            object oComponent;
            return TryGetValue(sId, out oComponent) ? oComponent : null;
        }
    }
}

namespace Welririx.UI.Web.Controls
{
    public class CmdShowMessageBox
    {
        public enum MessageBoxType
        {
            Warning
        }
    }
}

namespace Welririx.UI.Web
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Resources;

    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.UI.Web.Controls;

    public class Page : System.Web.UI.Page
    {
    }

    public abstract class ChildVisualApplet
    {
        public readonly ComponentList CompList = new ComponentList();
        public readonly List<string> ClientCommands = new List<string>();
        public readonly string CurrentUser = Environment.UserName;

        /// <summary>
        /// The folder that the applet's pages are served from: the web root.
        /// </summary>
        public string PagePath
        {
            get { return ""; }
        }

        protected abstract string PageUrl { get; }

        /// <summary>
        /// Starts the applet as the host does.
        /// </summary>
        public Result Start()
        {
            Result result = SetDefaultValues();
            return result.IsSuccess ? result + InitialLoad() : result;
        }

        protected virtual Result SetDefaultValues()
        {
            return Result.Success;
        }

        protected virtual Result InitialLoad()
        {
            return Result.Success;
        }

        protected virtual void CleanUpStateSettings()
        {
        }

        protected object NewComponent(string sMoniker, string sUser)
        {
            return Activator.CreateInstance(AppDomain.CurrentDomain.GetAssemblies().Select(oAssembly => oAssembly.GetType(sMoniker)).First(oType => oType != null));
        }

        protected string LoadLocalString(string sName)
        {
            return new ResourceManager(GetType().FullName, GetType().Assembly).GetString(sName);
        }

        protected bool ValidatePageControls()
        {
            return true;
        }

        protected Result OpenModalWindow(string sUrl, int nWidth, int nHeight, string sTitle)
        {
            return Send("OpenModalWindow " + sUrl + " " + nWidth + "x" + nHeight + " " + sTitle);
        }

        protected Result OpenMessageBox(string sText, CmdShowMessageBox.MessageBoxType eType)
        {
            return Send("MessageBox " + eType + " " + sText);
        }

        protected Result CloseModalView()
        {
            return CloseModalView(false, "");
        }

        protected Result CloseModalView(bool bReturn, string sReturnValue)
        {
            CleanUpStateSettings();
            return Send(bReturn ? "CloseModalView " + sReturnValue : "CloseModalView");
        }

        private Result Send(string sCommand)
        {
            ClientCommands.Add(sCommand);
            return Result.Success;
        }
    }
}
