/*
 * Drives the sample app through the plug-in stub. xUnit builds a new class instance for each test,
 * so each test gets a fresh Plugin and App. Tests read named parts of the root view with FindName
 * and feed typed lines to Input as the console would.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SilverlightHost;
using Tools;
using Xunit;

public class PluginTests
{
    private readonly Plugin plugin = new Plugin();

    private T Part<T>(String name) => (T)((FrameworkElement)plugin.App.RootVisual).FindName(name);

    [Fact]
    public void StartShowsBothSlidersWithTenLabelsAtIndexZero()
    {
        // Both event labels are expected to start at 0, and each slider is expected to show ten
        // labels, two of them images.
        Assert.Equal("0 0", Part<TextBlock>("EventV").Text + " " + Part<TextBlock>("EventH").Text);
        foreach (var o in new[] { "Vertical", "Horizontal" })
        {
            var slider = Part<CategorySlider>("categorySlider" + o[0]);
            var labels = new[] { o + "LabelsTemplate", "Middle" + o[0] + "ItemsLabels" }.SelectMany(g => ((Grid)slider.FindName(g)).Children).Where(c => !(c is Grid));
            Assert.Equal("10 2", labels.Count() + " " + labels.OfType<Image>().Count());
        }
    }

    [Fact]
    public void DragWritesTheEventsIndex()
    {
        // 3.6 is expected to show 4 on EventV. Then 8.2 on the horizontal slider shows 8, and 3.9
        // keeps the vertical one at step 4.
        plugin.Input("categorySliderV 3.6");
        Assert.Equal("4", Part<TextBlock>("EventV").Text);
        plugin.Input("categorySliderH 8.2");
        plugin.Input("categorySliderV 3.9");
        Assert.Equal("4 8", Part<TextBlock>("EventV").Text + " " + Part<TextBlock>("EventH").Text);
    }

    [Fact]
    public void ErrorIsHandledAndReportedToThePage()
    {
        // The message is expected to reach the page through Eval with its double quotes turned
        // into single ones. Because Input returns without throwing, the exception must have been
        // marked handled.
        Part<CategorySlider>("categorySliderV").ValueChanged += (s, e) => { throw new InvalidOperationException("bad \"step\""); };
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        plugin.Input("categorySliderV 5");
        Console.SetOut(console);
        Assert.Contains("page: throw new Error(\"Unhandled Error in Silverlight Application bad 'step'", output.ToString());
    }
}
