/*
 * Saves a numbered PNG at supersize scale on the Backslash key or from the context menu, including
 * in edit mode.
 */
using UnityEngine; 

[ExecuteInEditMode]

public class TakeScreenshot : MonoBehaviour
{

    int screenshotIndex=0;
    public int supersize=4;

    void Start()
    {

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Backslash))
        {
            Take();

        }


    }

    [ContextMenu("Take screenshot")]
    public void Take()
    {
        // The post-increment names the first file index 0, and the log subtracts one to report the
        // same index.
        Application.CaptureScreenshot("Screenshot_" + screenshotIndex++ + ".png", supersize);
        Debug.Log("Screenshot saved: Screenshot_"+ (screenshotIndex - 1));
    }
}
