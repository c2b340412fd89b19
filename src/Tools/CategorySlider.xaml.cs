/*
 * A slider control that snaps to whole positions and maps each position to one entry of a list of
 * objects, drawing Image items as pictures and other items as text labels along the track.
 * Assigning ListObjects runs ListObjectsChange, which rebuilds the end and middle labels in the
 * horizontal or vertical label grids and refreshes CategoryValue. Orientation and
 * IsDirectionReversed are read during that rebuild, so they must be set before the list.
 * Slider_ValueChanged rounds the inner slider's value, looks up CategoryValue at that index and
 * raises ValueChanged when the rounded position changes. OrientationToVisibilityConverter shows a
 * label grid only when ShowLabels is on and its parameter matches the orientation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


namespace Tools
{
  public partial class CategorySlider : UserControl
  {

      #region ValueChanged Event
      /// <summary>
      /// Raised from Slider_ValueChanged with the current CategoryIndex property and the looked-up
      /// CategoryValue; a move that keeps the same rounded position raises nothing.
      /// </summary>
      public event ValueChangedEventArgs.ValueChangedHandler ValueChanged;

      #endregion
      #region Propriedades de dependência
      /// <summary>
      /// The label builder reads this only when a list is assigned, so changing it afterwards
      /// leaves the existing labels where they are until a new list is set.
      /// </summary>
      private static DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(CategorySlider),
              new PropertyMetadata(Orientation.Horizontal));
      /// <summary>
      /// When true, the last list item becomes the start label, the first becomes the end label,
      /// and the middle labels flip order; the index-to-item lookup itself is unchanged.
      /// </summary>
      private static DependencyProperty IsDirectionReversedProperty = DependencyProperty.Register("IsDirectionReversed", typeof(bool), typeof(CategorySlider),
              new PropertyMetadata(false));
      private static DependencyProperty ShowLabelsProperty = DependencyProperty.Register("ShowLabels", typeof(bool), typeof(CategorySlider),
              new PropertyMetadata(true));
      /// <summary>
      /// The change callback runs only when a different list object is assigned, so adding items to
      /// the current list rebuilds nothing.
      /// </summary>
      private static DependencyProperty ListObjectsProperty = DependencyProperty.Register("ListObjects", typeof(List<Object>), typeof(CategorySlider),
              new PropertyMetadata(new List<Object>(), ListObjectsChange));
      private static DependencyProperty CategoryValueProperty = DependencyProperty.Register("CategoryValue", typeof(Object), typeof(CategorySlider),
              new PropertyMetadata(new Object()));
      private static DependencyProperty CategoryIndexProperty = DependencyProperty.Register("CategoryIndex", typeof(Int32), typeof(CategorySlider),
              new PropertyMetadata(0));
      /// <summary>
      /// Highest slider position, equal to Count - 1 of the current list, and set in
      /// ListObjectsChange.
      /// </summary>
      private static DependencyProperty SliderMaxValueProperty = DependencyProperty.Register("SliderMaxValue", typeof(Int32), typeof(CategorySlider),
              new PropertyMetadata(0));
      #endregion
      #region Propriedades do objeto
      /// <summary>
      /// Propriedade que define o estilo
      /// </summary>
      public Orientation Orientation
      {
          get { return (Orientation)GetValue(OrientationProperty); }
          set { SetValue(OrientationProperty, value); }
      }
      /// <summary>
      /// Determina se a posição inicial fica no lado positivo ou negativo
      /// </summary>
      public Boolean IsDirectionReversed
      {
          get { return (Boolean)GetValue(IsDirectionReversedProperty); }
          set { SetValue(IsDirectionReversedProperty, value); }
      }
      /// <summary>
      /// Ficam visíveis nas pontas
      /// </summary>
      public Boolean ShowLabels
      {
          get { return (Boolean)GetValue(ShowLabelsProperty); }
          set { SetValue(ShowLabelsProperty, value); }
      }
      /// <summary>
      /// Lista de informações texto ou imagem por ordem de preferência
      /// </summary>
      public List<Object> ListObjects
      {
          get { return (List<Object>)GetValue(ListObjectsProperty); }
          set { SetValue(ListObjectsProperty, value); }
      }
      public Object CategoryValue
      {
          get { return GetValue(CategoryValueProperty); }
          set { SetValue(CategoryValueProperty, value); }
      }
      public Int32 CategoryIndex
      {
          get { return (Int32)GetValue(CategoryIndexProperty); }
          set { SetValue(CategoryIndexProperty, value); }
      }
      private Int32 SliderMaxValue
      {
          get { return (Int32)GetValue(SliderMaxValueProperty); }
          set { SetValue(SliderMaxValueProperty, value); }
      }
      #endregion


      public CategorySlider()
      {
          InitializeComponent();
      }


      /// <summary>
      /// Handles the inner Slider's value changes: the value is forced to the nearest whole number,
      /// which is then used as the index into ListObjects.
      /// </summary>
      private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
      {
          var slider = (Slider)sender;
          // Math.Round uses banker's rounding, so 2.5 snaps to 2 and 3.5 snaps to 4.
          slider.Value = Math.Round(e.NewValue);
          if (ListObjects.Count>0) CategoryValue = ListObjects.ElementAt((int)slider.Value);
          // Comparing rounded values means only a move into another whole position notifies
          // listeners: from 2, a drag to 2.4 raises nothing, while 2.6 rounds to 3 and raises
          // ValueChanged.
          if (ValueChanged != null && Math.Round(e.OldValue) != Math.Round(e.NewValue))
              ValueChanged(this, new ValueChangedEventArgs(CategoryIndex, CategoryValue));
      }

      /// <summary>
      /// A static callback is what PropertyMetadata accepts; it forwards to the instance overload
      /// on the changed control.
      /// </summary>
      private static void ListObjectsChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
      {
          (d as CategorySlider).ListObjectsChange(e);
      }

      private void ListObjectsChange(DependencyPropertyChangedEventArgs e)
      {
          // An empty list disables hit testing on the slider so it cannot be dragged, and it
          // leaves the existing labels and CategoryValue as they are.
          if (((List<Object>)e.NewValue).Count > 0)
          {
              SliderMaxValue = ((List<Object>)e.NewValue).Count - 1;
              // The end cells are sized relative to the star-sized middle cells. Example: 10 items
              // give 0.5 / 8 = 0.0625 star. With no middle items the divisor stays 1.
              var labelSize = new GridLength(0.5 / Math.Max(SliderMaxValue - 1, 1), GridUnitType.Star);
              HorizontalLabelsTemplate.ColumnDefinitions.First().Width = labelSize;
              HorizontalLabelsTemplate.ColumnDefinitions.Last().Width = labelSize;
              VerticalLabelsTemplate.RowDefinitions.First().Height = labelSize;
              VerticalLabelsTemplate.RowDefinitions.Last().Height = labelSize;
              // Clears the labels and cells of the previous list
              foreach (var grid in new[] { HorizontalLabelsTemplate, VerticalLabelsTemplate, MiddleHItemsLabels, MiddleVItemsLabels })
                  grid.Children.Clear();
              // Clearing the template grids also detached the middle grids, so they are put back
              // before the new middle labels are added to them.
              HorizontalLabelsTemplate.Children.Add(MiddleHItemsLabels);
              VerticalLabelsTemplate.Children.Add(MiddleVItemsLabels);
              // Middle columns or rows are rebuilt below, one per middle item.
              MiddleHItemsLabels.ColumnDefinitions.Clear();
              MiddleVItemsLabels.RowDefinitions.Clear();
              //Insert start label
              InsertLabel(Orientation == Orientation.Horizontal ? HorizontalLabelsTemplate : VerticalLabelsTemplate, IsDirectionReversed ? ((List<Object>)e.NewValue).Last() : ((List<Object>)e.NewValue).First(), Orientation == Orientation.Horizontal ? 0 : 1, HorizontalAlignment.Left, VerticalAlignment.Bottom, 2);
              //Insert end label
              if (((List<Object>)e.NewValue).Count > 1)
              {
                  // The start label takes cell 0 horizontally and row 1 vertically, spanning two
                  // cells, so vertically the start sits at the bottom. The end label uses cell 1
                  // horizontally and row 0 vertically, with the opposite alignment.
                  InsertLabel(Orientation == Orientation.Horizontal ? HorizontalLabelsTemplate : VerticalLabelsTemplate, IsDirectionReversed ? ((List<Object>)e.NewValue).First() : ((List<Object>)e.NewValue).Last(), Orientation == Orientation.Horizontal ? 1 : 0, HorizontalAlignment.Right, VerticalAlignment.Top, 2);
                  //Insert middle labels
                  if (((List<Object>)e.NewValue).Count > 2)
                  {
                      // Takes every item except the first and last: for five items,
                      // Skip(1).Take(3) gives items 1 to 3.
                      var middle = ((List<Object>)e.NewValue).Skip(1).Take(SliderMaxValue - 1).ToList();
                      // Middle labels run outward from the start label. Vertically the start is at
                      // the bottom, so the order is reversed to put item 1 next to it;
                      // horizontally it is reversed only when the direction is reversed. With A,
                      // B, C, D shown vertically, the rows from top to bottom hold C and then B.
                      if (Orientation == Orientation.Vertical && !IsDirectionReversed || Orientation == Orientation.Horizontal && IsDirectionReversed) middle.Reverse();
                      var pos = 0;
                      foreach (var o in middle)
                      {
                          // Create space for the middle labels
                          if (Orientation == Orientation.Horizontal)
                          {
                              var newWidth = new ColumnDefinition();
                              newWidth.Width = new GridLength(1, GridUnitType.Star);
                              MiddleHItemsLabels.ColumnDefinitions.Add(newWidth);
                          }
                          else
                          {
                              var newHeight = new RowDefinition();
                              newHeight.Height = new GridLength(1, GridUnitType.Star);
                              MiddleVItemsLabels.RowDefinitions.Add(newHeight);
                          }
                          // One new star-sized cell is added per middle item, and the label goes
                          // into the cell at that item's position in the middle list.
                          InsertLabel(Orientation == Orientation.Horizontal ? MiddleHItemsLabels : MiddleVItemsLabels, o, pos++, HorizontalAlignment.Center, VerticalAlignment.Center, 1);
                      }
                  }
              }
              // Refreshes CategoryValue for the new list at the inner slider's current position,
              // without raising ValueChanged.
              CategoryValue = ((List<Object>)e.NewValue).ElementAt((int)slider1.Value);
              slider1.IsHitTestVisible = true;
          }
          else
              slider1.IsHitTestVisible = false;
      }
      /// <summary>
      /// Places one label in the given grid cell. An Image item is added as that same Image, and
      /// any other item becomes a TextBlock showing its ToString. The type test is exact, so only
      /// objects whose runtime type is Image are shown as pictures.
      /// </summary>
      private void InsertLabel(Grid parent, Object item, int pos, HorizontalAlignment alignIfHor, VerticalAlignment alignIfVer, Int32 span)
      {
          var image = new Image();
          var text = new TextBlock();
          if (item.GetType() == typeof(Image))
              image = (Image)item;
          else
              text.Text = item.ToString();
          // Horizontally the label sits at the bottom of its column with the caller's horizontal
          // alignment; vertically it is right-aligned in its row with the caller's vertical
          // alignment.
          if (Orientation == Orientation.Horizontal)
          {
              if (item.GetType() == typeof(Image))
              {
                  image.HorizontalAlignment = alignIfHor;
                  image.VerticalAlignment = VerticalAlignment.Bottom;
                  // NaN makes the width automatic, replacing a fixed width set by the caller, such
                  // as the 30 given to the images in MainPage.
                  image.Width = Double.NaN;
                  image.SetValue(Grid.ColumnProperty, pos);
                  image.SetValue(Grid.ColumnSpanProperty, span);
              }
              else
              {
                  text.HorizontalAlignment = alignIfHor;
                  text.VerticalAlignment = VerticalAlignment.Bottom;
                  text.Width = Double.NaN;
                  text.SetValue(Grid.ColumnProperty, pos);
                  text.SetValue(Grid.ColumnSpanProperty, span);
              }

          }
          else
          {
              if (item.GetType() == typeof(Image))
              {
                  image.HorizontalAlignment = HorizontalAlignment.Right;
                  image.VerticalAlignment = alignIfVer;
                  image.Height = Double.NaN;
                  image.SetValue(Grid.RowProperty, pos);
                  image.SetValue(Grid.RowSpanProperty, span);
              }
              else
              {
                  text.HorizontalAlignment = HorizontalAlignment.Right;
                  text.VerticalAlignment = alignIfVer;
                  text.Height = Double.NaN;
                  text.SetValue(Grid.RowProperty, pos);
                  text.SetValue(Grid.RowSpanProperty, span);
              }
          }
          if (item.GetType() == typeof(Image))
              parent.Children.Add(image);
          else
              parent.Children.Add(text);

      }
  }


    //Converter utilizado para visibilidade conforme a orientação
    public class OrientationToVisibilityConverter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter Members
        /// <summary>
        /// Expects the CategorySlider itself as the value and "H" or "V" as the parameter. It
        /// returns Visible only when ShowLabels is true and the parameter matches the current
        /// Orientation, and Collapsed for a null value or parameter.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (parameter == null || value == null)
                return Visibility.Collapsed;
            else
            {
                return (((CategorySlider)value).ShowLabels) && ((((CategorySlider)value).Orientation == Orientation.Horizontal) && ((string)parameter == "H") || (((CategorySlider)value).Orientation == Orientation.Vertical) && ((string)parameter == "V")) ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Conversion works in one direction only.
            throw new NotImplementedException();
        }
        #endregion

    }
}
