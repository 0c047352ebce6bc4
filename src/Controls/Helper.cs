using System;
using System.Windows;
using System.Windows.Media;

namespace BradaTo.Controls
{
    public static class Helper
    {
        /// <summary>
        /// Walks up the visual tree from element to the nearest ancestor of the given type, or
        /// null when there is none.
        /// </summary>
        public static DependencyObject findElementOfTypeUp( DependencyObject element, Type type )
        {
            DependencyObject parent = VisualTreeHelper.GetParent( element );
            while ( parent != null && !type.IsInstanceOfType( parent ) )
            {
                parent = VisualTreeHelper.GetParent( parent );
            }
            return parent;
        }
    }
}
