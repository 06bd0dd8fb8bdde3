/*
 * Holds the name and exception of a failed scan item for an event handler, with a ContinueRunning
 * flag the handler can set. The flag starts true.
 */
using System;

namespace ICSharpCode.SharpZipLib.Core
{
    public class ScanFailureEventArgs
    {
        private string name_;
        private Exception exception_;
        private bool continueRunning_;

        public ScanFailureEventArgs(string name, Exception e)
        {
            name_ = name;
            exception_ = e;
            continueRunning_ = true;
        }

        public string Name
        {
            get { return name_; }
        }

        public Exception Exception
        {
            get { return exception_; }
        }

        public bool ContinueRunning
        {
            get { return continueRunning_; }
            set { continueRunning_ = value; }
        }
    }

}
