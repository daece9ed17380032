/*
 * Code-behind for a user control that only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Sokoban7.Views
{
    public partial class FieldView : UserControl
    {
        public FieldView()
        {
            InitializeComponent();
        }
    }
}
