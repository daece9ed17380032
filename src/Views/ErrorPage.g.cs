using System.Windows.Controls;

namespace Sokoban7.Views
{
    /// <summary>
    /// What ErrorPage.xaml gives: the named elements.
    /// </summary>
    public partial class ErrorPage
    {
        internal TextBlock ExceptionText;

        private void InitializeComponent()
        {
            ExceptionText = new TextBlock();
        }
    }
}
