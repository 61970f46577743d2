using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace System.Windows.Shapes
{
    /// <summary>
    /// Extends the Shape class
    /// </summary>
    public static class ShapeExtension
    {
        public const string CLASS_NAME = "ShapeExtension";
        /// <summary>
        /// DependencyProperty for property 'Selected'
        /// </summary>
        static private DependencyProperty _selectedProperty = DependencyProperty.Register("Selected", typeof(Boolean), typeof(Shape));

        /// <summary>
        /// Public access to _selectedProperty
        /// </summary>
        static public System.Windows.DependencyProperty SelectedProperty
        {
            get
            {
                return _selectedProperty;
            }
        }

        /// <summary>
        /// Returns 'Selected' state of Shape
        /// </summary>
        /// <param name="d">Has to be of type 'Shape'</param>
        public static bool GetSelected(this Shape d)
        {
            if (d == null)
                throw new ArgumentException("The DependencyObject 'd' must be of type 'Shape'.");

            // A shape that was never set returns the default false, so this cast does not fail.
            return (bool)d.GetValue(_selectedProperty);
        }

        /// <summary>
        /// Sets Selected property of Shape
        /// </summary>
        /// <param name="d">Has to be of type 'Shape'</param>
        /// <param name="selected">Value for property. Make sure to pass a bool as value; otherwise exception</param>
        public static void SetSelected(this Shape d, object selected)
        {
            if (d == null)
                throw new ArgumentException("The DependencyObject 'd' must be of type 'Shape'.");

            // WPF checks the value against the registered Boolean type and throws for anything
            // else, including null.
            d.SetValue(_selectedProperty, selected);
        }


        /// <summary>
        /// DependencyProperty for property 'OriginalStrokeBush'
        /// </summary>
        static private DependencyProperty _originalStrokeBushProperty = DependencyProperty.Register("OriginalStrokeBush", typeof(Brush), typeof(Shape));

        /// <summary>
        /// Public access to _originalStrokeBushProperty
        /// </summary>
        static public DependencyProperty OriginalStrokeBushProperty
        {
            get
            {
                return _originalStrokeBushProperty;
            }
        }

        /// <summary>
        /// Returns 'OriginalStrokeBush' property with specific brush
        /// </summary>
        /// <param name="d">Has to be of type 'Shape'</param>
        public static Brush GetOriginalStrokeBush(this Shape d)
        {
            if (d == null)
                throw new ArgumentException("The DependencyObject 'd' must be of type 'Shape'.");

            // Returns null for a shape that was never selected.
            return (Brush)d.GetValue(_originalStrokeBushProperty);
        }

        /// <summary>
        /// Sets OriginalStrokeBush property of Shape
        /// </summary>
        /// <param name="d">Has to be of type 'Shape'</param>
        /// <param name="brush">Value for property. Make sure to pass a brush as value; otherwise exception</param>
        public static void SetOriginalStrokeBush(this Shape d, Brush brush)
        {
            if (d == null)
                throw new ArgumentException("The DependencyObject 'd' must be of type 'Shape'.");
            
            // Null is accepted here, since Brush is a reference type.
            d.SetValue(_originalStrokeBushProperty, brush);
        }
    }

}
