/*
 * Runs a one-window drawing canvas: Main builds the application and this window, then hands
 * control to the message loop. Toolbar handlers add shapes with random geometry, stroke and fill
 * to MainCanvas. A mouse-up handler hit-tests the canvas, marks the clicked shape as selected
 * through the selection extension methods and deselects the rest, swapping strokes for a highlight
 * brush. After each selection change, OnCanvasChildSelectionChanged recounts the selection and
 * enables or disables the action buttons. Those buttons delete, refill, move or rotate the
 * selected shape by rewriting its Fill or RenderTransform.
 */
using System.Windows.Shapes;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using XamlCalcApp.FrameworkExtensions;

namespace XamlGeometryApp
{
    public partial class MainView : Window, IView
    {
        /// <summary>
        /// Set by the constructor, so it refers to the most recently constructed MainView.
        /// </summary>
        private static MainView _instance = null;
        /// <summary>
        /// One generator serves every handler, so successive shapes get different values instead of
        /// repeating a freshly seeded sequence.
        /// </summary>
        private Random _randomizer = new Random();
        /// <summary>
        /// Created on first use by SelectedControlBorderBrush and then reused.
        /// </summary>
        private Brush _selectedControlBorderBrush = null;

        public MainView()
        {
            // Assigned first, so Instance refers to this window from the start of construction
            // onward.
            _instance = this;
            InitializeComponent();
            // Must follow InitializeComponent because it reads MainCanvas and the toolbar buttons;
            // it sets the buttons to match whatever selection the canvas holds after loading.
            OnCanvasChildSelectionChanged();
        }

        public static MainView Instance { get { return _instance; } }

        /// <summary>
        /// WPF windows require a single-threaded apartment thread.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            var application = new Application();
            var view = new MainView();

            // Constructed after the view, so Instance is already set; no reference to it is kept
            // here.
            new MainWindowViewModel();
            application.Run(view);
        }

        /// <summary>
        /// Every selected shape gets this same brush instance; each shape's own stroke is saved
        /// separately before it is replaced.
        /// </summary>
        public Brush SelectedControlBorderBrush { get {
                if (_selectedControlBorderBrush == null) _selectedControlBorderBrush = new SolidColorBrush(Color.FromRgb(196, 128, 128));

                return _selectedControlBorderBrush;
            } }

        #region data randomizers
        /// <summary>
        /// Each channel is an independent draw, so a shape's stroke and fill colors are unrelated.
        /// </summary>
        private Color RandomColor()
        {
            return Color.FromRgb((byte)_randomizer.Next(0, 255), (byte)_randomizer.Next(0, 255), (byte)_randomizer.Next(0, 255));
        }

        /// <summary>
        /// Returns a new brush on each call, so shapes never share a fill instance and Refill
        /// replaces a fill rather than changing a brush other shapes use.
        /// </summary>
        private Brush RandomBrush()
        {
            return new SolidColorBrush(RandomColor());
        }
        #endregion

        #region File/Edit, ?/Help and ?/About menu items.
        /// <summary>
        /// Application.Run(view) makes this window the main window, so closing it ends the
        /// application under the default shutdown mode.
        /// </summary>
        private void MenuItemFileExit_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.MainWindow.Close();
        }

        /// <summary>
        /// Static help text whose labels follow the toolbar buttons.
        /// </summary>
        private void MenuItemQmarkHelp_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show(
"Left toolbar buttons\n=============\n" +
"New Line              create a new random line (random start position, endposition, color and thickness)\n" +
"New Arc               create a new random arc (random center point, radius vector, start angle and, angle and fill)\n" +
"New Rect              create a new random rectangle (random position, width, height and fill)\n" +
"New RRect            create a new random rounded rect (random position, width, height, radius vector and fill)\n"+
"New Ellipse           create a new random ellipse (randow width, random height and random position and fill)\n" +
"New Polyline         create a new random polyline (random number of points, point coordinates)\n"+
"New Polygon         create a new random polygon (random number of points, point coordinates and fill)\n\nRight toolbar buttons\n===============\n" +
"Delete                    delete the currently selected shape\n"+
"Re-fill                     change the fill color (and solid color/hatch type on X11 only) of the currently selected shape\n" +
"Move up                move the currently selected shape 10 units up\n" +
"Move down            move the currently selected shape 10 units down\n"+
"Move left                move the currently selected shape 10 units left\n" +
"Move right              move the currently selected shape 10 units right\n"+
"Rotate clock            rotate the currently selected shape 30 degrees clockwise\n" +
"Rotate counterclock rotate the currently selected shape 30 degrees counter-clockwise", "Help for XAML geometry application");
        }

        private void MenuItemQmarkAbout_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show(
"XAML geometry version 1.0.\n===================\n\n"
+ "This application demonstrates simple WPF geometry objects like line, arc, rectangle, rounded rectangle, ellipse, polyline and polygon.\n"
+ "Closed geometry objects like arc, rectangle, rounded rectangle, ellipse and polygon can have a solid color or image fill.\n"
+ "All geometry objects can be selected and any selected geometry object can be deleted, moved or rotated.\n\n"
+ "The XAML implementation on X11, used for this application, is based on the Roma Widget Set (Xrw).\n"
+ "See the CodeProject articles\n"
+ "* 'Programming the Roma Widget Set (C# X11) - a zero dependency GUI application framework - Basics',\n"
+ "* 'Programming the Roma Widget Set (C# X11) - a zero dependency GUI application framework - Intrinsic widgets',\n"
+ "* 'Programming the Roma Widget Set (C# X11) - a zero dependency GUI application framework - Simple widgets' and\n"
+ "* 'Programming the Roma Widget Set (C# X11) - a zero dependency GUI application framework - Composite widgets'\n"
+ "for details.", "About XAML geometry application");
        }
        #endregion

        #region Create new geometry elements
        private void ToolNewLine_Click(object sender, RoutedEventArgs e)
        {
            var line = new Line();

            // X1 is in 10..99 and X2 is in 110..209, so the start point always lies left of the
            // end point; the Y values are independent.
            line.X1 = _randomizer.Next(10, 100);
            line.Y1 = _randomizer.Next(10, 210);
            line.X2 = _randomizer.Next(110, 210);
            line.Y2 = _randomizer.Next(10, 210);

            line.Stroke = new SolidColorBrush(RandomColor());
            // Random.Next excludes its upper bound, so thickness is 1 to 4.
            line.StrokeThickness = _randomizer.Next(1, 5);

            MainCanvas.Children.Add(line);
        }

        private void ToolNewArc_Click(object sender, RoutedEventArgs e)
        {
            var arc = new Arc();

            // The centre is in 60..209 and the radii in 10..49, so the leftmost and topmost extent
            // is at least 60 - 49 = 11.
            arc.Center = new Point(_randomizer.Next(60, 210), _randomizer.Next(60, 210));
            arc.RadiusVector = new Vector(_randomizer.Next(10, 50), _randomizer.Next(10, 50));
            arc.StartAngle = _randomizer.NextDouble() * 2.0 * Math.PI;
            // The sweep is added to the start angle, so EndAngle can pass 2π; start 5.0 plus sweep
            // 3.0 gives 8.0 radians.
            arc.EndAngle = arc.StartAngle + _randomizer.NextDouble() * 2.0 * Math.PI;

            arc.Stroke = new SolidColorBrush(RandomColor());
            arc.StrokeThickness = _randomizer.Next(1, 5);
            arc.Fill = RandomBrush();

            MainCanvas.Children.Add(arc);
        }

        private void ToolNewRect_Click(object sender, RoutedEventArgs e)
        {
            var rect = new Rectangle();

            rect.Width = _randomizer.Next(10, 110);
            rect.Height = _randomizer.Next(10, 110);
            // Position comes from RenderTransform rather than Canvas.Left/Top, and the move and
            // rotate buttons compose onto this same matrix.
            rect.RenderTransform = new TranslateTransform(_randomizer.Next(10, 160), _randomizer.Next(10, 160));

            rect.Stroke = new SolidColorBrush(RandomColor());
            rect.StrokeThickness = _randomizer.Next(1, 5);
            rect.Fill = RandomBrush();

            MainCanvas.Children.Add(rect);
        }

        private void ToolNewRRect_Click(object sender, RoutedEventArgs e)
        {
            var rect = new Rectangle();

            rect.Width = _randomizer.Next(10, 110);
            rect.Height = _randomizer.Next(10, 110);
            // Width is 10..109, so Width / 3 is 3..36; for a width of 10, Next(3, 3) returns 3, so
            // each corner radius is at most about a third of its side.
            rect.RadiusX = _randomizer.Next(3, (int)rect.Width / 3);
            rect.RadiusY = _randomizer.Next(3, (int)rect.Height / 3);
            rect.RenderTransform = new TranslateTransform(_randomizer.Next(10, 160), _randomizer.Next(10, 160));

            rect.Stroke = new SolidColorBrush(RandomColor());
            rect.StrokeThickness = _randomizer.Next(1, 5);
            rect.Fill = RandomBrush();

            MainCanvas.Children.Add(rect);
        }

        private void ToolNewEllipse_Click(object sender, RoutedEventArgs e)
        {
            var ellipse = new Ellipse();

            ellipse.Width = _randomizer.Next(10, 110);
            ellipse.Height = _randomizer.Next(10, 110);
            ellipse.RenderTransform = new TranslateTransform(_randomizer.Next(10, 160), _randomizer.Next(10, 160));

            ellipse.Stroke = new SolidColorBrush(RandomColor());
            ellipse.StrokeThickness = _randomizer.Next(1, 5);
            ellipse.Fill = RandomBrush();

            MainCanvas.Children.Add(ellipse);
        }

        private void ToolNewPolyline_Click(object sender, RoutedEventArgs e)
        {
            var polyline = new Polyline();

            // The point count i is drawn once in the initializer, giving 3 to 9 points.
            for (int i = _randomizer.Next(3, 10), j = 0; j < i; j++)
                polyline.Points.Add(new Point(_randomizer.Next(10, 210), _randomizer.Next(10, 210)));

            polyline.Stroke = new SolidColorBrush(RandomColor());
            polyline.StrokeThickness = _randomizer.Next(1, 5);

            MainCanvas.Children.Add(polyline);
        }

        private void ToolNewPolygon_Click(object sender, RoutedEventArgs e)
        {
            // Same point generation as the polyline, but Polygon closes the outline and takes a
            // fill.
            var polygon = new Polygon();

            for (int i = _randomizer.Next(3, 10), j = 0; j < i; j++)
                polygon.Points.Add(new Point(_randomizer.Next(10, 210), _randomizer.Next(10, 210)));

            polygon.Stroke = new SolidColorBrush(RandomColor());
            polygon.StrokeThickness = _randomizer.Next(1, 5);
            polygon.Fill = RandomBrush();

            MainCanvas.Children.Add(polygon);
        }

        #endregion

        #region Shape selection
        private void MainCanvas_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Point pos = e.GetPosition(MainCanvas);
            // If nothing is hit, or the hit visual is not a UIElement, visual stays null and the
            // loop below deselects every shape.
            PointHitTestResult hit = VisualTreeHelper.HitTest(MainCanvas, pos) as PointHitTestResult;
            UIElement visual = null;

            if (hit != null) visual = hit.VisualHit as UIElement;

            // sel records whether any shape changed state; deSel marks that the clicked shape was
            // handled, so every later shape goes to the deselect branch.
            var sel = false;
            var deSel = false;

            for (var i = 0; i < MainCanvas.Children.Count; i++)
            {
                var child = MainCanvas.Children[i];

                if (child is Shape)
                {
                    var shape = child as Shape;

                    if (!deSel && child == visual)
                    {
                        // Clicking a shape that is already selected leaves it selected; only
                        // clicking elsewhere deselects it.
                        if (!shape.GetSelected())
                        {
                            // The original stroke is saved before it is overwritten so the else
                            // branch can restore it on deselection.
                            shape.SetOriginalStrokeBush(shape.Stroke);
                            shape.SetSelected(true);
                            sel = true;

                            shape.Stroke = SelectedControlBorderBrush;
                            // The +2 here and the -2 on deselection are paired; a shape of
                            // thickness 3 shows 5 while selected and returns to 3.
                            shape.StrokeThickness += 2.0;
                        }

                        deSel = true;
                    }
                    else
                    {
                        if (shape.GetSelected())
                        {
                            shape.Stroke = shape.GetOriginalStrokeBush();
                            shape.SetSelected(false);
                            sel = true;
                            shape.StrokeThickness -= 2.0;
                        }
                    }
                }
            }

            // Repaint and button updates run only when some shape actually changed state.
            if (sel)
            {
                MainCanvas.InvalidateVisual();
                OnCanvasChildSelectionChanged();
            }
        }

        /// <summary>
        /// Computes a selection level: 0 for nothing selected, 1 when the selection has no
        /// replaceable fill, 2 when a selected shape other than a Line has a non-null fill that is
        /// not an ImageBrush. For example, a selected solid-filled ellipse gives 2 and enables
        /// Refill, while a selected polyline (null fill) gives 1 and enables only delete, move and
        /// rotate.
        /// </summary>
        public void OnCanvasChildSelectionChanged()
        {   // Enable toolbox buttons as needed
            var numOfSelectedItems = 0;

            for (var i = 0; i < MainCanvas.Children.Count; i++)
            {
                var child = MainCanvas.Children[i];

                if (child is Shape && (child as Shape).GetSelected())
                {
                    var shape = child as Shape;

                    if (!(child is Line) && shape.Fill != null && !(shape.Fill is ImageBrush))
                        numOfSelectedItems = 2;
                    else
                        numOfSelectedItems = Math.Max(numOfSelectedItems, 1);
                }

                // Level 2 is the highest, so scanning stops as soon as it is reached.
                if (numOfSelectedItems > 1)
                    break;
            }

            if (numOfSelectedItems > 0)
            {
                // Each button is written only when its state must flip, so buttons already in the
                // right state are not redrawn.
                if (!ButtonDelete.IsEnabled)
                {
                    ButtonDelete.IsEnabled = true;
                    ButtonDelete.InvalidateVisual();
                }

                if (numOfSelectedItems > 1)
                {
                    if (!ButtonRefill.IsEnabled)
                    {
                        ButtonRefill.IsEnabled = true;
                        ButtonRefill.InvalidateVisual();
                    }
                }
                else
                {
                    // A selection without a replaceable fill turns Refill off even when other
                    // actions are on.
                    if (ButtonRefill.IsEnabled)
                    {
                        ButtonRefill.IsEnabled = false;
                        ButtonRefill.InvalidateVisual();
                    }
                }

                if (!ButtonMoveUp.IsEnabled)
                {
                    ButtonMoveUp.IsEnabled = true;
                    ButtonMoveUp.InvalidateVisual();
                }
                if (!ButtonMoveDown.IsEnabled)
                {
                    ButtonMoveDown.IsEnabled = true;
                    ButtonMoveDown.InvalidateVisual();
                }
                if (!ButtonMoveLeft.IsEnabled)
                {
                    ButtonMoveLeft.IsEnabled = true;
                    ButtonMoveLeft.InvalidateVisual();
                }
                if (!ButtonMoveRight.IsEnabled)
                {
                    ButtonMoveRight.IsEnabled = true;
                    ButtonMoveRight.InvalidateVisual();
                }

                if (!ButtonRotateClock.IsEnabled)
                {
                    ButtonRotateClock.IsEnabled = true;
                    ButtonRotateClock.InvalidateVisual();
                }
                if (!ButtonRotateCounterclock.IsEnabled)
                {
                    ButtonRotateCounterclock.IsEnabled = true;
                    ButtonRotateCounterclock.InvalidateVisual();
                }
            }
            else
            {
                if (ButtonDelete.IsEnabled)
                {
                    ButtonDelete.IsEnabled = false;
                    ButtonDelete.InvalidateVisual();
                }
                if (ButtonRefill.IsEnabled)
                {
                    ButtonRefill.IsEnabled = false;
                    ButtonRefill.InvalidateVisual();
                }

                if (ButtonMoveUp.IsEnabled)
                {
                    ButtonMoveUp.IsEnabled = false;
                    ButtonMoveUp.InvalidateVisual();
                }
                if (ButtonMoveDown.IsEnabled)
                {
                    ButtonMoveDown.IsEnabled = false;
                    ButtonMoveDown.InvalidateVisual();
                }
                if (ButtonMoveLeft.IsEnabled)
                {
                    ButtonMoveLeft.IsEnabled = false;
                    ButtonMoveLeft.InvalidateVisual();
                }
                if (ButtonMoveRight.IsEnabled)
                {
                    ButtonMoveRight.IsEnabled = false;
                    ButtonMoveRight.InvalidateVisual();
                }

                if (ButtonRotateClock.IsEnabled)
                {
                    ButtonRotateClock.IsEnabled = false;
                    ButtonRotateClock.InvalidateVisual();
                }
                if (ButtonRotateCounterclock.IsEnabled)
                {
                    ButtonRotateCounterclock.IsEnabled = false;
                    ButtonRotateCounterclock.InvalidateVisual();
                }
            }
        }
        #endregion

        #region Action buttons

        /// <summary>
        /// Removes the first selected shape and returns at once, so the loop never continues over
        /// indices shifted by RemoveAt; the button update then sees no selection left.
        /// </summary>
        private void ToolDelete_Click(object sender, RoutedEventArgs e)
        {
            for (var i = 0; i < MainCanvas.Children.Count; i++)
            {
                var child = MainCanvas.Children[i];

                if (child is Shape && (child as Shape).GetSelected())
                {
                    MainCanvas.Children.RemoveAt(i);
                    OnCanvasChildSelectionChanged();
                    return;
                }
            }
        }

        private void ToolRefill_Click(object sender, RoutedEventArgs e)
        {
            for (var i = 0; i < MainCanvas.Children.Count; i++)
            {
                var child = MainCanvas.Children[i];

                if (child is Shape)
                {
                    var shape = child as Shape;

                    // The Fill null check skips lines and polylines. Buttons need no update
                    // afterwards because the new fill is again a SolidColorBrush.
                    if (shape.GetSelected() && shape.Fill != null)
                    {
                        shape.Fill = RandomBrush();
                        return;
                    }
                }
            }
        }

        private void ToolModeUp_Click(object sender, RoutedEventArgs e)
        {   // Move up
            for (var i = 0; i < MainCanvas.Children.Count; i++)
            {
                var child = MainCanvas.Children[i];

                if (child is Shape)
                {
                    var shape = child as Shape;

                    if (shape.GetSelected())
                    {
                        // Value yields a matrix for any transform, including the translations set
                        // at creation and the identity on shapes created without one.
                        var mat = shape.RenderTransform.Value;

                        // Translate appends the offset in canvas space, so moves follow the screen
                        // axes even after rotation; an offset of (50, 40) becomes (50, 30).
                        mat.Translate(0, -10);

                        // A new MatrixTransform is assigned rather than changing the existing
                        // transform object.
                        shape.RenderTransform = new MatrixTransform(mat);
                        return;
                    }
                }
            }
        }

        private void ToolModeDown_Click(object sender, RoutedEventArgs e)
        {   // Move down
            for (var i = 0; i < MainCanvas.Children.Count; i++)
            {
                var child = MainCanvas.Children[i];

                if (child is Shape)
                {
                    var shape = child as Shape;

                    if (shape.GetSelected())
                    {
                        var mat = shape.RenderTransform.Value;

                        // Same steps as moving up; y grows downward, so +10 moves the shape down
                        // the screen.
                        mat.Translate(0, 10);

                        shape.RenderTransform = new MatrixTransform(mat);
                        return;
                    }
                }
            }
        }

        private void ToolMoveLeft_Click(object sender, RoutedEventArgs e)
        {   // Move left
            for (var i = 0; i < MainCanvas.Children.Count; i++)
            {
                var child = MainCanvas.Children[i];

                if (child is Shape)
                {
                    var shape = child as Shape;

                    if (shape.GetSelected())
                    {
                        var mat = shape.RenderTransform.Value;

                        // Same steps as moving up, with the offset on the x axis.
                        mat.Translate(-10, 0);

                        shape.RenderTransform = new MatrixTransform(mat);
                        return;
                    }
                }
            }
        }

        private void ToolMoveRight_Click(object sender, RoutedEventArgs e)
        {   // Move right
            for (var i = 0; i < MainCanvas.Children.Count; i++)
            {
                var child = MainCanvas.Children[i];

                if (child is Shape)
                {
                    var shape = child as Shape;

                    if (shape.GetSelected())
                    {
                        var mat = shape.RenderTransform.Value;
                            
                        // Same steps as moving up; +10 on x moves the shape right.
                        mat.Translate(10, 0);

                        shape.RenderTransform = new MatrixTransform(mat);
                        return;
                    }
                }
            }
        }

        private void ToolRotateClock_Click(object sender, RoutedEventArgs e)
        {   // Roate clock
            for (var i = 0; i < MainCanvas.Children.Count; i++)
            {
                var child = MainCanvas.Children[i];

                if (child is Shape)
                {
                    var shape = child as Shape;

                    if (shape.GetSelected())
                    {
                        var mat = shape.RenderTransform.Value;
                        // RenderedGeometry bounds are in the shape's own coordinates, before
                        // RenderTransform applies.
                        var bounds = shape.RenderedGeometry.Bounds;

                        // Prepending rotates in local space before the existing translation, so
                        // the shape turns about its own centre. A 40 by 20 rectangle turns about
                        // roughly (20, 10), then keeps its offset. With y pointing down, a
                        // positive angle appears clockwise.
                        mat.RotateAtPrepend(30, bounds.Left + bounds.Width / 2.0, bounds.Top + bounds.Height / 2.0);

                        shape.RenderTransform = new MatrixTransform(mat);
                        return;
                    }
                }
            }
        }

        private void ToolRotateCounterclock_Click(object sender, RoutedEventArgs e)
        {   // Roate counterclock
            for (var i = 0; i < MainCanvas.Children.Count; i++)
            {
                var child = MainCanvas.Children[i];

                if (child is Shape)
                {
                    var shape = child as Shape;

                    if (shape.GetSelected())
                    {
                        var mat = shape.RenderTransform.Value;
                        var bounds = shape.RenderedGeometry.Bounds;

                        // The negative angle turns the other way; twelve presses of either button
                        // make a full 360-degree turn.
                        mat.RotateAtPrepend(-30, bounds.Left + bounds.Width / 2.0, bounds.Top + bounds.Height / 2.0);

                        shape.RenderTransform = new MatrixTransform(mat);
                        return;
                    }
                }
            }
        }
        #endregion
    }
}
