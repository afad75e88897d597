// Stand-in for the Android permissions plugin's callback: the handler of the dialog's answer.
using System;

public class AndroidPermissionCallback
{
    public Action<PermissionResult[]> onResult;

    public AndroidPermissionCallback(Action<PermissionResult[]> onResult)
    {
        this.onResult = onResult;
    }
}
