using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace LorvoZo
  {
  /// <summary>
  ///   Malleable drawing surfice.
  /// </summary>
  ///
  public class
    XHDrawingSurfice
      : Panel
    {
    //-------------------------------------------------------------------
    // Properties
    //
    #region Properties

    #region Visuals
    /// <summary>
    ///   Gets the list of existing DrawingVisuals in this XHDrawingSurfice.
    /// </summary>
    ///
    public List<Visual>
    Visuals
      {
      get
        {
        return _Visuals_;
        }
      }
    #endregion
    #endregion

    //----------------------------------------------------------------------------
    //
    #region Constructor
    /// <summary>
    ///   Create a new XHDrawingSurfice
    /// </summary>
    ///
    public
    XHDrawingSurfice()
      {
      // This list is the only store of children: the visual-tree overrides below read it directly.
      _Visuals_ = new List<Visual>();
      }
    #endregion

    //------------------------------------------------------------------
    // Operations
    //
    #region Operations

    #region AddVisual
    /// <summary>
    ///   Adds a Visual to this XHDrawingSurfice.
    /// </summary>
    /// <param name="visual">Specifies a Visual to be added to this XHDrawingSurfice.</param>
    ///
    public void
    AddVisual(Visual visual)
      {
      // The list, the visual tree and the logical tree must stay in step. Null and duplicate
      // visuals are not checked here.
      _Visuals_.Add(visual);
      AddVisualChild(visual);
      AddLogicalChild(visual);
      }
    #endregion

    #region RemoveVisual
    /// <summary>
    ///   Removes a Visual from this XHDrawingSurfice.
    /// </summary>
    /// <param name="visual">Specifies a Visual to be removed from this XHDrawingSurfice.</param>
    ///
    public void
    RemoveVisual(Visual visual)
      {
      // Removal runs in the reverse order of AddVisual. A visual not in the list just makes
      // List.Remove return false.
      RemoveLogicalChild(visual);
      RemoveVisualChild(visual);
      _Visuals_.Remove(visual);
      }

    #endregion

    #region GetVisual
    /// <summary>
    ///   Hit tests the DrawingVisual content of this XHDrawingSurfice.
    /// </summary>
    /// <param name="point">Specifies the point in this XHDrawingSurfice target.</param>
    /// <returns>DrawingVisual if found; <b>null</b> otherwise.</returns>
    ///
    public DrawingVisual
    GetVisual(Point point)
      {
      // Only the topmost hit is returned. A hit on a non-DrawingVisual child yields null rather
      // than the DrawingVisual beneath it.
      var hitResult = VisualTreeHelper.HitTest(this, point);
      return hitResult != null
        ? hitResult.VisualHit as DrawingVisual
        : null;
      }

    /// <summary>
    ///   <see cref="XHDrawingSurfice.GetVisual(Point)">Symbolic override</see>.
    ///   Hit tests the DrawingVisual content of this XHDrawingSurfice.
    /// </summary>
    /// <param name="e">Specifies the mouse event whose position is hit tested.</param>
    /// <returns>DrawingVisual if found; <b>null</b> otherwise.</returns>
    ///
    public DrawingVisual
    GetVisual(MouseEventArgs e)
      {
      // The position is taken relative to this panel, matching the coordinates the other overload
      // expects.
      return GetVisual(e.GetPosition(this));
      }
    #endregion

    #region GetVisuals
    /// <summary>
    /// Returns the list of DrawingVisual's contained within specified interactive clickable
    /// region (ICH region) such that the ICH region's IntersectionDetails reports the
    /// IntesectionDetail definition for the DrawingVisual to be included in the result list.
    /// </summary>
    /// <param name="region">Specifies the clickable area.</param>
    /// <returns>
    /// List of clicked DrawingVisual's corresponding to the specified ICH region and the
    /// actual intersection details that report a final click.
    /// </returns>
    public List<DrawingVisual>
    GetVisuals(Geometry region)
      {
      // By default only visuals that the region fully contains are returned.
      return GetVisuals(region, IntersectionDetail.FullyInside);
      }

    /// <summary>
    ///   Returns the list of DrawingVisual's corresponding to the specified ICH region and the
    ///   actual intersection details that report a complete click.
    /// </summary>
    /// <param name="region">Specifies the clickable area.</param>
    /// <param name="intersection">See reference.</param>
    /// <returns>
    ///   <para>
    ///     List of clicked DrawingVisual's corresponding to the specified
    ///     ICH region and the actual intersection details that report a final click.
    ///   </para>
    /// </returns>
    ///
    public List<DrawingVisual>
    GetVisuals(Geometry region, IntersectionDetail intersection)
      {
      var hits = new List<DrawingVisual>();

      var hitTestParams = new GeometryHitTestParameters(region);

      HitTestResultCallback htResultDelegate =
        delegate(HitTestResult hitResult)
          {
          // With geometry hit-test parameters every result is a GeometryHitTestResult, so this
          // cast holds.
          var geoResult = (GeometryHitTestResult) hitResult;
          var drawVisual = hitResult.VisualHit as DrawingVisual;

          // An exact match on the detail: with FullyInside, partly covered visuals are left out.
          if (drawVisual != null && geoResult.IntersectionDetail == intersection)
            hits.Add(drawVisual);

          // Continue visits every hit, so all matching visuals are collected, not only the
          // topmost.
          return HitTestResultBehavior.Continue;
          };

      // execute HitTest
      VisualTreeHelper.HitTest(this, null, htResultDelegate, hitTestParams);

      return hits;
      }
    #endregion

    #endregion

    //----------------------------------------------------------------------------
    // Override members
    //
    #region Override members & Properties

    #region VisualChildrenCount
    /// <summary>
    ///   Returns the count of stored DrawingVisuals.
    /// </summary>
    ///
    protected override int VisualChildrenCount
      {
      get
        {
        // The child count comes from the list, which is why AddVisual and RemoveVisual must update
        // it.
        return _Visuals_.Count;
        }
      }
    #endregion

    #region GetVisualChild
    /// <summary>
    ///   Returns the DrawingVisual in the index position of the _Visuals_ list.
    /// </summary>
    /// <param name="index">Specifies the index position of the DrawingVisual to retrieve.</param>
    /// <returns>The Visual at the specified index.</returns>
    /// <exception cref="System.ArgumentOutOfRangeException">If <b>index</b> is out of range.</exception>
    ///
    protected override Visual GetVisualChild(int index)
      {
      // WPF calls this with indexes below VisualChildrenCount. Any other index throws.
      if (index >= 0 && index < _Visuals_.Count)
        return _Visuals_[index];
      else
        throw new ArgumentOutOfRangeException();
      }
    #endregion

    #endregion

    //----------------------------------------------------------------------------
    // Local routines
    //

    #region Constructors
    static XHDrawingSurfice()
      {
      LorvoZo_Windows.Access();
      }
    #endregion

    //----------------------------------------------------------------------------
    // Data member

    #region Data member
    /// <summary>
    ///   List of children Visuals
    /// </summary>
    ///
    private List<Visual> _Visuals_;
    #endregion
    }
  }
