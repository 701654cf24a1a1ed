/*
 * Navigation modes for INavigationService.NavigateTo, where None, value 0, is the default.
 */
using System;

namespace Landatro.CSuite.SharedClient
{
    [Flags]
    public enum NavigationType
    {
        None  = 0,
        Modally= 1,
        ModallyForDashboard = 2,
        ClearStack = 3,
        WpfWizard = 4
    }
}
