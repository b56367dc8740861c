// Stand-in for the native dialog plugin (DialogManager: the device's alert boxes; not rebuilt). A dialog is not
// drawn: it is recorded in Application.Requests as "alert <title> | <message> [<button>|<button>...]" so that the
// host's `screen` shows it, and stays open until Click(button) answers it as a person's tap on that button would:
// the dialog closes and a dialog with a callback is given the pressed label.
using System;
using UnityEngine;

public static class DialogManager
{
    static string[] openButtons;
    static Action<string> onButton;

    // The buttons of the dialog on the screen (null when none is open).
    public static string[] OpenButtons { get { return openButtons; } }

    public static void showAlertWithTitleMessageAndButtons(string title, string message, string[] buttons)
    {
        MultiButtonDialog(title, message, buttons, null);
    }

    public static void MultiButtonDialog(string title, string message, string[] buttons, Action<string> onButtonPressed)
    {
        Application.Requests.Add("alert " + title + " | " + message + " [" + string.Join("|", buttons) + "]");
        openButtons = buttons;
        onButton = onButtonPressed;
    }

    // Taps the button with that label on the open dialog; false when no open dialog has it.
    public static bool Click(string button)
    {
        if (openButtons == null || Array.IndexOf(openButtons, button) < 0) return false;
        Action<string> answer = onButton;
        openButtons = null;
        onButton = null;
        if (answer != null) answer(button);
        return true;
    }
}
