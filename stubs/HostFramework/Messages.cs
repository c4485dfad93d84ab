// Stand-in for the host application's message system (torneTec.SystemDesk.Core messages):
// Submit writes a message to the log file, Display shows it in a modal WinForms message box.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using torneTec.SystemDesk.Core.Enumerations;

namespace torneTec.SystemDesk.Core
{
    public abstract class RawMessage
    {
        private readonly List<string> parameters = new List<string>();
        private DialogResultCode defaultButton = DialogResultCode.None;

        public string ModuleName { get; set; }

        public int MainModuleNumber { get; set; }

        public int SubModuleNumber { get; set; }

        public int MessageCode { get; set; }

        public DialogFormat DialogFormat { get; set; }

        public DialogResultCode DialogResult { get; private set; }

        public void AddParameter(string value)
        {
            parameters.Add(value);
        }

        public void AddParameter(string value, string linkInfo)
        {
            parameters.Add(value);
        }

        private string Text
        {
            get
            {
                return string.Format("{0} {1}-{2}-{3}: {4}", ModuleName, MainModuleNumber, SubModuleNumber, MessageCode,
                    string.Join(" | ", parameters));
            }
        }

        /// <summary>Appends the message to the message log.</summary>
        public RawMessage Submit()
        {
            File.AppendAllText(Messages.MessageForwarder.LogFilePath,
                DateTime.Now.ToString("s") + " " + GetType().Name + " " + Text + Environment.NewLine);
            return this;
        }

        public RawMessage SetDefaultButton(DialogResultCode button)
        {
            defaultButton = button;
            return this;
        }

        public RawMessage TopMost()
        {
            return this;
        }

        /// <summary>Shows the message with the buttons of its dialog format and keeps the answer.</summary>
        public RawMessage Display()
        {
            if (DialogFormat == DialogFormat.None)
            {
                DialogResult = DialogResultCode.None;
                return this;
            }
            bool question = DialogFormat == DialogFormat.YesNo;
            MessageBoxDefaultButton button = question && defaultButton == DialogResultCode.No
                ? MessageBoxDefaultButton.Button2 : MessageBoxDefaultButton.Button1;
            System.Windows.Forms.DialogResult answer = MessageBox.Show(Text, ModuleName,
                question ? MessageBoxButtons.YesNo : MessageBoxButtons.OK, Icon, button);
            switch (answer)
            {
                case System.Windows.Forms.DialogResult.Yes: DialogResult = DialogResultCode.Yes; break;
                case System.Windows.Forms.DialogResult.No: DialogResult = DialogResultCode.No; break;
                case System.Windows.Forms.DialogResult.OK: DialogResult = DialogResultCode.OK; break;
                default: DialogResult = DialogResultCode.Cancel; break;
            }
            return this;
        }

        protected abstract MessageBoxIcon Icon { get; }
    }
}

namespace torneTec.SystemDesk.Core.Messages
{
    public class InfoMessage : RawMessage
    {
        public InfoMessage()
        {
        }

        public InfoMessage(string text)
        {
            AddParameter(text);
        }

        protected override MessageBoxIcon Icon
        {
            get { return MessageBoxIcon.Information; }
        }
    }

    public class QuestionMessage : RawMessage
    {
        protected override MessageBoxIcon Icon
        {
            get { return MessageBoxIcon.Question; }
        }
    }

    public class ErrorMessage : RawMessage
    {
        public ErrorMessage(DialogFormat dialogFormat, string text)
        {
            DialogFormat = dialogFormat;
            AddParameter(text);
        }

        protected override MessageBoxIcon Icon
        {
            get { return MessageBoxIcon.Error; }
        }
    }

    public class TraceMessage : RawMessage
    {
        protected override MessageBoxIcon Icon
        {
            get { return MessageBoxIcon.None; }
        }
    }

    public static class MessageForwarder
    {
        public static string LogFilePath
        {
            get { return Path.Combine(EnvironmentManager.ApplicationUserData, "Messages.log"); }
        }

        /// <summary>Encodes a parameter's link as the link type and its target.</summary>
        public static string EncodeParameterLinkInfo(LinkType linkType, string target)
        {
            return linkType + ":" + target;
        }

        /// <summary>Ends the message context of the current operation; the stand-in keeps none.</summary>
        public static void RemoveContext()
        {
        }
    }
}
