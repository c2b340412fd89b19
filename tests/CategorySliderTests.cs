/*
 * Checks CategorySlider through its named template parts. Each test builds a slider with Make,
 * whose initializer sets Orientation and IsDirectionReversed before ListObjects. It then reads the
 * label grids and the inner Slider named slider1 through FindName. Labels turns the end grid and
 * the middle grid into one line, so each expected string shows where every item lands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Tools;
using Xunit;

public class CategorySliderTests
{
    private static CategorySlider Make(Orientation orientation, Boolean reversed, params Object[] items) =>
        new CategorySlider { Orientation = orientation, IsDirectionReversed = reversed, ListObjects = items.ToList() };

    private static T Part<T>(CategorySlider slider, String name) => (T)slider.FindName(name);

    // The labels of the end grid, then of the middle grid, as "text@cell".
    private static String Labels(CategorySlider slider)
    {
        // Horizontal reads HorizontalLabelsTemplate and MiddleHItemsLabels by column, and Vertical
        // reads VerticalLabelsTemplate and MiddleVItemsLabels by row. Nested grids are skipped,
        // and anything that is not a TextBlock prints as image, so a, 2, 3.5, b laid out
        // horizontally gives "a@0 b@1 | 2@0 3.5@1".
        var o = slider.Orientation.ToString();
        return String.Join(" | ", new[] { o + "LabelsTemplate", "Middle" + o[0] + "ItemsLabels" }.Select(g => String.Join(" ", Part<Grid>(slider, g).Children
            .Where(c => !(c is Grid)).Select(c => ((c as TextBlock)?.Text ?? "image") + "@" + c.GetValue(o[0] == 'H' ? Grid.ColumnProperty : Grid.RowProperty)))));
    }

    [Fact]
    public void HorizontalLabelsRunFromLeftToRight()
    {
        var picture = new Image();
        var slider = Make(Orientation.Horizontal, false, "a", 2, 3.5, picture, "b");
        // With five items, the first and last are expected in the end grid and the three between
        // at middle columns 0 to 2. The picture itself, not a copy, is expected as the third
        // middle child, and the maximum is expected to be 4, the last index.
        Assert.Equal("a@0 b@1 | 2@0 3.5@1 image@2", Labels(slider));
        Assert.Same(picture, Part<Grid>(slider, "MiddleHItemsLabels").Children[2]);
        Assert.Equal(4, Part<Slider>(slider, "slider1").Maximum);
        slider.ListObjects = new List<Object> { "c", "d", "e" };
        // Setting ListObjects again is expected to rebuild the labels: with three items only d
        // sits in the middle, on one column.
        Assert.Equal("c@0 e@1 | d@0", Labels(slider));
        Assert.Single(Part<Grid>(slider, "MiddleHItemsLabels").ColumnDefinitions);
    }

    [Fact]
    public void VerticalLabelsRunFromBottomToTop()
    {
        var slider = Make(Orientation.Vertical, false, "a", 2, 3.5, "b");
        // Vertically the first item is expected at the bottom, row 1, and the middle items climb
        // upward: 2 at row 1, then 3.5 at row 0.
        Assert.Equal("a@1 b@0 | 3.5@0 2@1", Labels(slider));
        Assert.Equal(Orientation.Vertical, Part<Slider>(slider, "slider1").GetValue(Slider.OrientationProperty));
    }

    [Fact]
    public void ReversedSwapsTheEndsAndTheMiddleOrder()
    {
        var horizontal = Make(Orientation.Horizontal, true, "a", 2, 3.5, "b");
        Assert.Equal("b@0 a@1 | 3.5@0 2@1", Labels(horizontal));
        Assert.Equal(true, Part<Slider>(horizontal, "slider1").GetValue(Slider.IsDirectionReversedProperty));
        Assert.Equal("b@1 a@0 | 2@0 3.5@1", Labels(Make(Orientation.Vertical, true, "a", 2, 3.5, "b")));
    }

    [Fact]
    public void DragSnapsToAStepAndReportsEachChangeOfStepOnce()
    {
        var slider = Make(Orientation.Horizontal, false, "a", 2, 3.5, "b");
        var events = new List<String>();
        slider.ValueChanged += (s, e) => events.Add(e.CategoryIndex + " " + e.CategoryValue);
        var slider1 = Part<Slider>(slider, "slider1");
        // 2.6 is expected to read back as 3, which is index 3, item b. Moving to 2.0 and then 2.3
        // both land on step 2, so only one more event, "2 3.5", is expected.
        slider1.Value = 2.6;
        Assert.Equal("3 3 b", slider1.Value + " " + slider.CategoryIndex + " " + slider.CategoryValue);
        slider1.Value = 2.0;
        slider1.Value = 2.3;
        Assert.Equal(new[] { "3 b", "2 3.5" }, events);
    }

    [Fact]
    public void EmptyListLeavesTheLabelsAndTakesNoInput()
    {
        var slider = Make(Orientation.Horizontal, false, "a", "b");
        slider.ListObjects = new List<Object>();
        Assert.Equal("a@0 b@1 | ", Labels(slider));
        // An empty list is expected to keep the old end labels, clear the middle, and make slider1
        // ignore hit testing.
        Assert.False(Part<Slider>(slider, "slider1").IsHitTestVisible);
    }

    [Fact]
    public void OneItemHasOnlyTheStartLabelAndTwoHaveNoMiddle()
    {
        Assert.Equal("a@0 | ", Labels(Make(Orientation.Horizontal, false, "a")));
        Assert.Equal("a@1 b@0 | ", Labels(Make(Orientation.Vertical, false, "a", "b")));
    }

    [Fact]
    public void LabelsShowOnlyForTheirOrientationWithShowLabelsOn()
    {
        Func<CategorySlider, String> shown = s => Part<Grid>(s, "HorizontalLabelsTemplate").Visibility + " " + Part<Grid>(s, "VerticalLabelsTemplate").Visibility;
        var horizontal = Make(Orientation.Horizontal, false, "a");
        Assert.Equal("Visible Collapsed", shown(horizontal));
        Assert.Equal("Collapsed Visible", shown(Make(Orientation.Vertical, false, "a")));
        horizontal.ShowLabels = false;
        Assert.Equal("Collapsed Collapsed", shown(horizontal));
        var converter = new OrientationToVisibilityConverter();
        // With a null value and parameter "H", the converter is expected to give Collapsed.
        Assert.Equal(Visibility.Collapsed, converter.Convert(null, null, "H", null));
        Assert.Throws<NotImplementedException>(() => converter.ConvertBack(null, null, "H", null));
    }
}
