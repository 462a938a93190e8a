/*
 * Tests screenshot capture and the distance-sort extension on a fresh scene. The screenshot test
 * removes earlier files and captures console output. It then takes one shot with the backslash key
 * and one through Take, and checks each shot's numbering, its image size and the log line.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ScreenshotTests : SceneTest
{
    [Fact]
    public void BackslashThenContextMenuWriteNumberedScreenshots()
    {
        // Old files are deleted so the existence checks reflect only this run.
        File.Delete("Screenshot_0.png");
        File.Delete("Screenshot_1.png");
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        TakeScreenshot camera = Make<TakeScreenshot>("Camera");

        Engine.PressKey(KeyCode.Backslash);
        Engine.Tick(2);
        // After the key press only the first file is expected. The second appears once Take is
        // called.
        Assert.False(File.Exists("Screenshot_1.png"));
        camera.Take();

        BigGustave.Png png = BigGustave.Png.Open(File.ReadAllBytes("Screenshot_0.png"));
        // The saved image must be four times the screen size in each dimension.
        Assert.Equal((Screen.width * 4, Screen.height * 4), (png.Width, png.Height));
        Assert.True(File.Exists("Screenshot_1.png"));
        Assert.Contains("Screenshot saved: Screenshot_0", log.ToString());
    }

    [Fact]
    public void SortTransformsByDistancePutsNearestFirst()
    {
        Transform from = new GameObject("From").transform;
        Transform[] others = new Transform[3];
        // The distances are out of order, and each object's name holds its distance, so a sort in
        // place must yield T1, T3, T5.
        float[] distances = { 5, 1, 3 };
        for (int i = 0; i < 3; i++)
        {
            others[i] = new GameObject("T" + distances[i]).transform;
            others[i].position = new Vector3(0, 0, distances[i]);
        }

        from.SortTransformsByDistance(others);

        Assert.Equal(new[] { "T1", "T3", "T5" }, Array.ConvertAll(others, t => t.gameObject.name));
    }
}
