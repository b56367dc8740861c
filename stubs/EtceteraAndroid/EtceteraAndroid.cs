// Stand-in for Prime31's EtceteraAndroid plugin (native Android alert dialogs and the e-mail composer), not rebuilt.
// showAlert opens a dialog that stays up until one of its buttons is clicked: the host's `click LABEL` calls
// ClickAlertButton, which closes the dialog and answers the app as the plugin's native side did, with the
// button's label sent to AlertButtonClicked(string) on the "GUI" object. What the app asked for (each alert, each
// button clicked, each e-mail composed) is recorded in Application.Requests, so that the host's `screen` shows it.
using System.Collections.Generic;
using UnityEngine;

public static class EtceteraAndroid
{
    // A dialog on the screen: its title, message and button labels (positive first).
    public class Alert
    {
        public string title, message;
        public string[] buttons;
    }

    // The dialogs on the screen, the newest (topmost) last.
    public static readonly List<Alert> OpenAlerts = new List<Alert>();

    public static void showAlert(string title, string message, string positiveButton)
    {
        open(title, message, new[] { positiveButton });
    }

    public static void showAlert(string title, string message, string positiveButton, string negativeButton)
    {
        open(title, message, new[] { positiveButton, negativeButton });
    }

    static void open(string title, string message, string[] buttons)
    {
        OpenAlerts.Add(new Alert { title = title, message = message, buttons = buttons });
        Application.Requests.Add("alert \"" + title + "\" \"" + message + "\" [" + string.Join("] [", buttons) + "]");
    }

    public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML, string attachmentFilePath)
    {
        Application.Requests.Add("email to=\"" + toAddress + "\" subject=\"" + subject + "\" attachment=\"" + attachmentFilePath +
                                 "\" html=" + isHTML + " body=\"" + text.Replace("\n", "\\n") + "\"");
    }

    // Host-facing: clicks the button with that label on the topmost dialog (a label given without its trailing
    // spaces matches too); false when no dialog shows such a button.
    public static bool ClickAlertButton(string label)
    {
        if (OpenAlerts.Count == 0) return false;
        Alert alert = OpenAlerts[OpenAlerts.Count - 1];
        string pressed = System.Array.Find(alert.buttons, b => b == label) ?? System.Array.Find(alert.buttons, b => b.Trim() == label.Trim());
        if (pressed == null) return false;
        OpenAlerts.RemoveAt(OpenAlerts.Count - 1);
        Application.Requests.Add("alert button \"" + pressed + "\"");
        GameObject.Find("GUI").SendMessage("AlertButtonClicked", pressed);
        return true;
    }
}
