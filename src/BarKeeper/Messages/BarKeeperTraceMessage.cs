/*
 * Defines a BarKeeper trace message that shows the given text as its only parameter in an
 * exception-style dialog, under module 91, submodule 100 and code 1030.
 */
using System;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.BarKeeper.Messages
{
    internal class BarKeeperTraceMessage : TraceMessage
    {
        internal BarKeeperTraceMessage(string messageText)
        {
            ModuleName = "BarKeeper";
            MainModuleNumber = 91;
            SubModuleNumber = 100;
            MessageCode = 1030;
            DialogFormat = Core.DialogFormat.Exception;
            AddParameter(messageText);
        }
    }
}
