/*
 * Sends every dialog call through one static message service. That service starts as a
 * StubDialogService and can be replaced through SetHost, and each show call runs inside a
 * BusyScope. Initialize configures the service from the host's settings and reconfigures it on
 * each state change. On close it calls the service's teardown and clears the flag, so Initialize
 * can run again. A small 2D vector type with a dot product, in-place normalization and a signed
 * angle sits alongside.
 */
using System;
using TalbeZa.Core.SharedCommands.MessageBoxCommands;

internal sealed class Vector2 {
public double X;
public double Y;

public Vector2(double x, double y) {
X = x;
Y = y;
}

public double Dot(Vector2 other) {
return X * other.X + Y * other.Y;
}

private double Length() {
return Math.Sqrt(X * X + Y * Y);
}

/// <summary>
/// Divides each component by the length in place, so a zero vector ends up with NaN components.
/// </summary>
public void Normalize() {
double length = this.Length();
X /= length;
Y /= length;
}

/// <summary>
/// Atan2 of the cross and dot products gives the signed angle from first to second in degrees, in
/// the range -180 to 180. For example, (1,0) to (0,1) has cross 1 and dot 0, giving 90.
/// </summary>
public static double AngleBetween(Vector2 first, Vector2 second) {
return Math.Atan2 (first.X * second.Y - second.X * first.Y, first.X * second.X + first.Y * second.Y) * (180d / Math.PI);
}
}

internal sealed class MessageBoxService {
private static IWebViewMessageService host = new StubDialogService();
private static bool initialized = false;

public static void Initialize(ITeklaHost pluginHost) {
// Repeated calls do nothing until Reset clears the flag.
if (initialized)
return;
initialized = true;
Configure(pluginHost.GetSettings().jrp());
pluginHost.AddStateChanged((sender, e) => Configure(e.mpv()));
pluginHost.AddClosed((sender, e) => Reset());
}

private static void Reset() {
host.__necd1f680db5cd6f32e0ebbd0();
initialized = false;
}

public static void SetHost(IWebViewMessageService messageService) {
// The current host is kept whenever the guard returns false.
if (Guards.WarnIfNull(messageService, StringPool.GetString(744402342)))
host = messageService;
}

public static void ShowMessageBox(string title, string message, MessageBoxIcon icon, Action onClose, MessageBoxButtonAction[] buttons) {
using (new BusyScope()) {
host.__nc3414605d39842edce568d8e(title, message, icon, onClose, buttons);
}
}

public static void ShowMessageBox(MessageButton button) {
using (new BusyScope()) {
host.__nc3414605d39842edce568d8e(button);
}
}

public static void ShowDefaultMessage() {
var button = new MessageBoxButtonAction() {
Handler = () => {
},
Label = CommandFactory.AppInfo.__n491ece08d252976eeff24f75(),
Kind = MessageBoxButtonType.Primary
};

using (new BusyScope()) {
// Empty title, no-op close callback and a single primary button whose handler does nothing.
host.__nc3414605d39842edce568d8e("", CommandFactory.msq.__n491ece08d252976eeff24f75(), MessageBoxIcon.Error, () => {
}, new MessageBoxButtonAction[] { button });
}
}

public static void ShowMessage(string title, string message, MessageBoxIcon icon, Action onClose, MessageBoxButtonAction[] buttons) {
using (new BusyScope()) {
host.ShowConfirmBox(title, message, icon, onClose, buttons);
}
}

public static MessageBoxChoice? ShowDialog(string title, string message, string first, string second, string third) {
MessageBoxChoice? choice = default(MessageBoxChoice?);
using (new BusyScope()) {
choice = host.PromptResult(title, message, first, second, third);
}

return choice;
}

public static DialogResult? ShowPrompt(string title, string message, DialogButtons buttons, AlertIcon icon) {
DialogResult? result = default(DialogResult?);
using (new BusyScope()) {
// The call's result is always wrapped, so this method returns a value whenever the host call
// returns.
result = new DialogResult?(host.ShowIconMessage(title, message, buttons, icon));
}

return result;
}

public static void ShowError() {
string title = CommandFactory.mwd.__n491ece08d252976eeff24f75();
string message = CommandFactory.mxy.__n491ece08d252976eeff24f75();
var button = new MessageBoxButtonAction() {
Handler = () => {
},
Label = CommandFactory.msm.__n491ece08d252976eeff24f75(),
Kind = MessageBoxButtonType.Primary
};

ShowMessageBox(title, message, MessageBoxIcon.Error, () => {
}, new MessageBoxButtonAction[] { button });
}

public static IWebViewMessageService GetHost() {
return host;
}

private static void Configure(string value) {
// Passes the value, the translation function and a callback that marshals each action onto the UI
// thread.
host.RunWithProgress(value, Localizer.Translate, (action) => UiDispatcher2.InvokeOnUiThread(action, null));
}
}
