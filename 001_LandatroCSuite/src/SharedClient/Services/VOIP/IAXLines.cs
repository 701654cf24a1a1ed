/*
 * Holds a fixed read-only list of IAXLine objects, the host whose user, password and server the
 * lines use to dial, and a selected-line number. That number is kept alongside the call selection
 * made in IIAXFunctions.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace Landatro.CSuite.SharedClient.Services.VOIP
{
    public class IAXLines : ReadOnlyCollection<IAXLine>
    {
        private readonly IIAXFunctions IAXFunctions;
        IIAXClientClass FHost;
        int FSelected;

        public IAXLines(IIAXFunctions iaxFunctions, IList<IAXLine> list,IIAXClientClass host)
            : base(list)
        {
            this.IAXFunctions = iaxFunctions;
            FHost = host;
            FSelected = 0;
        }

        public void SelectLine(int line)
        {
            // The stored number changes before Select_call runs, so after a negative result throws
            // IAXMethodException, SelectedLine still shows the requested line.
            FSelected = line;
            if (this.IAXFunctions.Select_call(line) < 0)
                throw new IAXMethodException("Line select error!");
        }

        public IIAXClientClass Host
        {
            get
            {
                return FHost;
            }
        }

        public int SelectedLine
        {
            get
            {
                return FSelected;
            }
            // Changes only the stored number; Select_call is not called.
            set
            {
                FSelected = value;
            }
        }
    }
}
