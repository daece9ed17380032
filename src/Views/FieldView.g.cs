namespace Sokoban7.Views
{
    /// <summary>
    /// What FieldView.xaml gives: no named elements; the field it shows is its DataContext.
    /// </summary>
    public partial class FieldView
    {
        private void InitializeComponent()
        {
        }
    }
}
