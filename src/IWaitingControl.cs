/*
 * Busy-indicator contract: a caption plus messages, each removed later by the tag AddMessage
 * returned.
 */
using System.Windows;

namespace BelneLia.Visualisation.Controls.Dialogs
{
    public interface IWaitingControl
    {
        string Caption { get; set; }

        bool Active { get; set; }

        object AddMessage(string message);

        void RemoveMessage(object tag);

        void Clear();
    }
}
