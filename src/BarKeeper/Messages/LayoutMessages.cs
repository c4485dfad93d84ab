/*
 * Defines the BarKeeper info and question messages about session layouts and layout resets, each
 * setting its identity and dialog style in its constructor. All six classes use module name
 * BarKeeper, main module 91 and submodule 100, and differ only in message code, dialog format and
 * parameters. The missing-layout and layout-question messages carry a file name and an application
 * path. Their paths get link info from MessageForwarder so they can be opened as file details. The
 * reset and layout info messages take no parameters.
 */
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.BarKeeper.Messages
{
    internal class MissingSessionLayoutMessage : torneTec.SystemDesk.Core.Messages.InfoMessage
    {
        internal MissingSessionLayoutMessage(string fileName, string applicationPath)
        {
            this.ModuleName = "BarKeeper";
            this.MainModuleNumber = 91;
            this.SubModuleNumber = 100;
            this.MessageCode = 1040;
            this.DialogFormat = DialogFormat.None;
            // Parameters go in this order: the file name as plain text, then the application path,
            // then the MessageForwarder log file path, the last two each paired with
            // ShowDetailsAboutFile link info.
            this.AddParameter(fileName);
            string enc = MessageForwarder.EncodeParameterLinkInfo(LinkType.ShowDetailsAboutFile, applicationPath);
            this.AddParameter(applicationPath, enc);
            string strLogFilePath = MessageForwarder.LogFilePath;
            string str = MessageForwarder.EncodeParameterLinkInfo(LinkType.ShowDetailsAboutFile, strLogFilePath);
            this.AddParameter(strLogFilePath, str);
        }
        
        internal MissingSessionLayoutMessage(string fileName, string applicationPath, bool nothing)
        {
            // The bool argument is overwritten before any read, so its value has no effect; it
            // only selects this overload, which matches the first except for message code 1041.
            nothing = true;
            this.ModuleName = "BarKeeper";
            this.MainModuleNumber = 91;
            this.SubModuleNumber = 100;
            this.MessageCode = 1041;
            this.DialogFormat = DialogFormat.None;
            this.AddParameter(fileName);
            string enc = MessageForwarder.EncodeParameterLinkInfo(LinkType.ShowDetailsAboutFile, applicationPath);
            this.AddParameter(applicationPath, enc);
            string strLogFilePath = MessageForwarder.LogFilePath;
            string str = MessageForwarder.EncodeParameterLinkInfo(LinkType.ShowDetailsAboutFile, strLogFilePath);
            this.AddParameter(strLogFilePath, str);
        }
    }
    
    internal class SessionLayoutQuestionMessage : torneTec.SystemDesk.Core.Messages.QuestionMessage
    {
        internal SessionLayoutQuestionMessage(string fileName, string applicationPath)
        {
            this.ModuleName = "BarKeeper";
            this.MainModuleNumber = 91;
            this.SubModuleNumber = 100;
            this.MessageCode = 1062;
            // Asked as a yes/no question; unlike the missing-layout messages, it carries no log
            // file path parameter.
            this.DialogFormat = DialogFormat.YesNo;
            this.AddParameter(fileName);
            string enc = MessageForwarder.EncodeParameterLinkInfo(LinkType.ShowDetailsAboutFile, applicationPath);
            this.AddParameter(applicationPath, enc);
        }
    }
    
    internal class ResetLayoutQuestionMessage : torneTec.SystemDesk.Core.Messages.QuestionMessage
    {
        public ResetLayoutQuestionMessage()
        {
            this.ModuleName = "BarKeeper";
            this.MainModuleNumber = 91;
            this.SubModuleNumber = 100;
            this.MessageCode = 1060;
            // Takes no parameters; only the code and the yes/no format are set.
            this.DialogFormat = DialogFormat.YesNo;
        }
    }
    
    internal class ResetLayoutInfoMessage : InfoMessage
    {
        public ResetLayoutInfoMessage()
        {
            this.ModuleName = "BarKeeper";
            this.MainModuleNumber = 91;
            this.SubModuleNumber = 100;
            this.MessageCode = 1061;
            // Shown as a message box with no parameters.
            this.DialogFormat = DialogFormat.MessageBox;
        }
    }
    
    internal class SessionLayoutInfoMessage : torneTec.SystemDesk.Core.Messages.InfoMessage
    {
        internal SessionLayoutInfoMessage()
        {
            this.ModuleName = "BarKeeper";
            this.MainModuleNumber = 91;
            this.SubModuleNumber = 100;
            this.MessageCode = 1050;
            this.DialogFormat = DialogFormat.MessageBox;
        }
    }
}
