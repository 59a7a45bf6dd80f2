/*
 * Collects series of measurement parameters looked up by name, then builds a nested Grid with one
 * child grid per series and one callback-made element per parameter.
 */
using System.Windows;
using System.Windows.Controls;
using LorvoZo;
using System.Collections.Generic;

namespace MeasurementControl {

  class IndicatorBoardLayoutCreator {
    public IndicatorBoardLayoutCreator () {
      ListOfParameterSeries = new List<MeasurementParameter[]> ();
      }

    /// <summary>
    /// Names with no match in MeasurementSettings.GetParameter are dropped, and a series that ends
    /// up empty is not added at all.
    /// </summary>
    public void AddParameters (params string [] names) {
      XHArgChecking.VerifyNotNull (names);
      List<MeasurementParameter> paramList;
      XHArgChecking.VerifyNotNulls (names);
      paramList = new List<MeasurementParameter>();
      foreach (string name in names) {
        MeasurementParameter parameter = MeasurementSettings.GetParameter (name);
        if (parameter != null) paramList.Add (parameter);
        }
      if (paramList.Count > 0) ListOfParameterSeries.Add (paramList.ToArray ());
      }

    /// <summary>
    /// Horizontal orientation gives one row per series with its elements in columns; vertical swaps
    /// the two. Example: series of 3 and 2 laid out horizontally give 2 rows, holding 3 and 2 equal
    /// star-sized columns.
    /// </summary>
    public FrameworkElement CreateComposition (CreateIndicatorElementCallback createElementCallback, Orientation orientation) {
      XHArgChecking.VerifyNotNull (createElementCallback);
      bool isHorizontal = orientation == Orientation.Horizontal;
      Grid board = new Grid ();
      int n = ListOfParameterSeries.Count;
      for (int i = 0; i < n; ++i) {
        if (isHorizontal)
          board.RowDefinitions.Add (new RowDefinition ());
        else
          board.ColumnDefinitions.Add (new ColumnDefinition ());
        MeasurementParameter [] paramList = ListOfParameterSeries [i];
        Grid series = new Grid ();
        int n1 = paramList.Length;
        for (int j = 0; j < n1; ++j) {
          if (isHorizontal)
            series.ColumnDefinitions.Add (new ColumnDefinition ());
          else
            series.RowDefinitions.Add (new RowDefinition ());
          FrameworkElement element = createElementCallback (paramList [j]);
          // The callback must return an element for every parameter; a null result fails here.
          XHResultChecking.VerifyNotNull (element);
          element.SetValue (isHorizontal ? Grid.ColumnProperty : Grid.RowProperty, j);
          series.Children.Add (element);
          }
        series.SetValue (isHorizontal ? Grid.RowProperty : Grid.ColumnProperty, i);
        board.Children.Add (series);
        }
      return board;
      }

    List<MeasurementParameter[]> ListOfParameterSeries {get; set; }

    }
  }
