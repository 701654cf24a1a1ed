/*
 * Models one numbered call line. Its settable properties hold the line's state: status, direction,
 * remote and local parties, and timing. Its methods forward call actions to an IIAXFunctions
 * instance. MakeCall builds the dial string from the host credentials of the parent IAXLines
 * collection, so each line needs its collection set. AnswerCall and TransferCall pass this line's
 * number, while DropCall and SendDTMF pass none and leave the choice of call to IIAXFunctions.
 */
using System;

namespace Landatro.CSuite.SharedClient.Services.VOIP
{
    public class IAXLine
    {
        /// <summary>
        /// Placeholders in order are user, password, server and number. For example, user "u",
        /// password "p", server "s" and number "100" give "u:p@s/100".
        /// </summary>
        public const string CALLFORMAT = "{0}:{1}@{2}/{3}";
        private readonly IIAXFunctions IAXFunctions;
        private int FLineNumber;
        private bool FActive;
        private CallDirection FDirection;
        private IaxCallStatus FStatus;
        private string FRemote;
        private string FRemoteName;
        private string FLocal;
        private string FLocalContext;
        /// <summary>
        /// MakeCall reads Host credentials through this collection.
        /// </summary>
        private IAXLines FCollection; // parent collection
        private int FCallTime;
        private int FCallStartTime;

        /// <summary>
        /// A new line starts inactive with status csNone, and its remote and local fields hold
        /// empty strings rather than null until they are set.
        /// </summary>
        public IAXLine(IIAXFunctions iaxFunctions, IAXLines collection, int lineNumber)
        {
            this.IAXFunctions = iaxFunctions;
            FLineNumber = lineNumber;
            FActive = false;
            FRemote = string.Empty;
            FRemoteName = string.Empty;
            FLocal = string.Empty;
            FLocalContext = string.Empty;
            FStatus = IaxCallStatus.csNone;
            FCollection = collection;
            FCallTime = 0;
        }
        public void MakeCall(string number, int encryptionEnable)
        {
            try
            {
                // Any exception from building the string or from Call is caught and dropped, so a
                // failed dial reports nothing to the caller.
                string callName = string.Format(CALLFORMAT,
                  FCollection.Host.User, FCollection.Host.Password,
                      FCollection.Host.Server, number);

                this.IAXFunctions.Call(callName, encryptionEnable);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The cause code defaults to 16 and goes to Dump_call without a line number.
        /// </summary>
        public void DropCall(int causeCode = 16)
        {
            this.IAXFunctions.Dump_call(causeCode);
        }

        public void AnswerCall()
        {
            this.IAXFunctions.Answer_call(FLineNumber);
        }

        public void SendDTMF(byte digit)
        {
            this.IAXFunctions.Send_dtmf(digit);
        }

        public void TransferCall(string number)
        {
            this.IAXFunctions.Blind_transfer_call(FLineNumber, number);
        }

        /// <summary>
        /// This class never updates the timing values itself; callers set CallStartTime and
        /// CallTime from outside.
        /// </summary>
        public int CallStartTime
        {
            get
            {
                return FCallStartTime;
            }
            set
            {
                FCallStartTime = value;
            }
        }

        public int CallTime
        {
            get
            {
                return FCallTime;
            }
            set
            {
                FCallTime = value;
            }
        }

        public int Id
        {
            get
            {
                return FLineNumber;
            }
        }

        public IaxCallStatus CallStatus
        {
            get
            {
                return FStatus;
            }
            set
            {
                FStatus = value;
            }
        }

        public bool Active
        {
            get
            {
                return FActive;
            }
            set
            {
                FActive = value;
            }
        }

        public CallDirection CallDirection
        {
            get
            {
                return FDirection;
            }
            set
            {
                FDirection = value;
            }
        }

        public string Remote
        {
            get
            {
                return FRemote;
            }
            set
            {
                FRemote = value;
            }
        }

        public string RemoteName
        {
            get
            {
                return FRemoteName;
            }
            set
            {
                FRemoteName = value;
            }
        }

        public string Local
        {
            get
            {
                return FLocal;
            }
            set
            {
                FLocal = value;
            }
        }

        public string LocalContext
        {
            get
            {
                return FLocalContext;
            }
            set
            {
                FLocalContext = value;
            }
        }
    }
}
