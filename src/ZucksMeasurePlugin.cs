/*
 * Forwards a code and secret key through a static method to the Android plugin class, except in
 * the macOS editor.
 */
using UnityEngine;

public class ZucksMeasurePlugin : MonoBehaviour {

    // ================ Native Pluginã®ã¡ã½ããè¨­å® ================
    /// <summary>
    /// ã³ã³ãã¼ã¸ã§ã³ã¿ã°ãè¨­å®ãã¾ãã
    /// </summary>
    public static void setConversionWithcode(string code, string secretkey)
    {
        // Only the macOS editor is excluded, so every other platform, including other editors,
        // reaches the Android call.
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            ZucksMeasurePluginAndroid.setConversionWithcode(code, secretkey);
        }
    }
}
