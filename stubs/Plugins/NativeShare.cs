// Stand-in for the NativeShare plugin (the phone's share sheet): Share() logs it and keeps it.
using UnityEngine;

public class NativeShare
{
    public static NativeShare lastShare;
    public string file, subject, text;

    public NativeShare AddFile(string path) { file = path; return this; }
    public NativeShare SetSubject(string value) { subject = value; return this; }
    public NativeShare SetText(string value) { text = value; return this; }

    public void Share()
    {
        lastShare = this;
        Debug.Log("Share: " + subject + " | " + file + " | " + text);
    }
}
