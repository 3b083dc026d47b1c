// Stand-in for the system share sheet (namespace Share): prints what it was asked to share.
using UnityEngine;

namespace Share
{
    public static class ShareSheet
    {
        public static void Share(string text, string confirmation, string subject, string imagePath)
        {
            Debug.Log("share: text=" + text + " | confirmation=" + confirmation + " | subject=" + subject + " | image=" + imagePath);
        }
    }
}
