using System.Collections.ObjectModel;
using System.Reflection;
using GalaSoft.MvvmLight;

namespace MarcoFranssen.Phone.ViewModels
{
    /// <summary>
    /// Base of the about pages' view models: texts loaded from a resource class, and the maker's other apps.
    /// </summary>
    public abstract class AboutViewModelBase : ViewModelBase
    {
        protected AboutViewModelBase()
        {
            MyApps = InitMyAppsCollection();
        }

        public ObservableCollection<MyAppViewModel> MyApps { get; private set; }

        protected abstract ObservableCollection<MyAppViewModel> InitMyAppsCollection();

        /// <summary>
        /// Sets each writable string property from T's static string property of the same name.
        /// </summary>
        protected void LoadValuesFromResource<T>()
        {
            foreach (var property in GetType().GetProperties())
            {
                var resource = typeof(T).GetProperty(property.Name, BindingFlags.Public | BindingFlags.Static);
                if (property.CanWrite && property.PropertyType == typeof(string) && resource != null && resource.PropertyType == typeof(string))
                    property.SetValue(this, resource.GetValue(null));
            }
        }
    }
}
