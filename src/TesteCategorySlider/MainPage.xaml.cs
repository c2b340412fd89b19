/*
 * Fills two CategorySlider controls with the same ten mixed items: strings, numbers and two
 * images. Each slider's CategoryIndex is shown in its own text block, first when the page is built
 * and then on each ValueChanged event that slider raises.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Tools;
using System.Windows.Media.Imaging;
using System;


namespace TesteCategorySlider
{
  public partial class MainPage : UserControl
    {
      public MainPage()
      {
          InitializeComponent();
          // Each list builds its own Image instances, because InsertLabel adds the given Image
          // object itself to a label grid rather than a copy.
          categorySliderV.ListObjects = new List<object>() { "Op. One", 2, 3.35, "Blue", "Moon",new Image(){Source= new BitmapImage(new Uri("/TesteCategorySlider;component/ZoomIn.png", UriKind.Relative)),Width=30,Height=30},
                                                                  new Image(){Source= new BitmapImage(new Uri("/TesteCategorySlider;component/ZoomOut.png", UriKind.Relative)),Width=30,Height=30},9.1,100,"Last"};

          categorySliderH.ListObjects = new List<object>() { "Op. One", 2, 3.35, "Blue", "Moon",new Image(){Source= new BitmapImage(new Uri("/TesteCategorySlider;component/ZoomIn.png", UriKind.Relative)),Width=30,Height=30},
                                                                  new Image(){Source= new BitmapImage(new Uri("/TesteCategorySlider;component/ZoomOut.png", UriKind.Relative)),Width=30,Height=30},9.1,100,"Last"};

          // Handlers are attached after the lists are assigned, but the assignment does not raise
          // ValueChanged in any case.
          categorySliderV.ValueChanged += new ValueChangedEventArgs.ValueChangedHandler(categorySliderV_ValueChanged);
          categorySliderH.ValueChanged += new ValueChangedEventArgs.ValueChangedHandler(categorySliderH_ValueChanged);
          // The starting index is written here because assigning ListObjects only rebuilds labels
          // and CategoryValue, so no event reports it.
          EventV.Text = categorySliderV.CategoryIndex.ToString();
          EventH.Text = categorySliderH.CategoryIndex.ToString();
      }

      void categorySliderH_ValueChanged(object sender, ValueChangedEventArgs e)
      {
          EventH.Text = e.CategoryIndex.ToString();
      }

      void categorySliderV_ValueChanged(object sender, ValueChangedEventArgs e)
      {
          EventV.Text = e.CategoryIndex.ToString();
      }
    }
}
