/*
 * Event arguments that pass a ReceiptResult to state-change handlers; Result stays null until a
 * caller sets it.
 */
using Telbebex.RemotePrintServices.Models;
using System;
using System.Xml.Serialization;

namespace Telbebex.RemotePrintServices.Helpers
{
    public class StateChangedEventArgs : EventArgs
    {
        public ReceiptResult Result
        {
            get;
            set;
        }

        public StateChangedEventArgs()
            : base()
        {
        }
    }
}
