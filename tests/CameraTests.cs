using UnityEngine;
using Xunit;

// ScaleCamera fits the 1280x800 layout to the screen's width.
public class CameraTests : GameTest
{
    [Theory]
    [InlineData(1280, 800, 800f / 4 / 30)]
    [InlineData(1024, 768, 8f)]
    public void OrthographicSizeFollowsTheAspect(int width, int height, float size)
    {
        Screen.width = width;
        Screen.height = height;
        Play();
        Assert.Equal(size, Camera.main.orthographicSize, 3);
        NoErrors();
    }
}
