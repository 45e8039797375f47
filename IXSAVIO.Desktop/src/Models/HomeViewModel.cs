/*
 * Exposes a printer-device flag for binding. The auto-property setter never raises
 * PropertyChanged, so bound views see a change only when a caller invokes OnPropertyChanged with
 * the property's name.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace IXSAVIO.Desktop.Models
{
   public class HomeViewModel:INotifyPropertyChanged
    {
       
        public event PropertyChangedEventHandler PropertyChanged;

        public bool isPrinterDevice{ get; set; }
        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        
    }
}
