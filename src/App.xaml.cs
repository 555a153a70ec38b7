using System.Windows;

namespace бій_морів89890
{
    public partial class App : Application
    {
    }
}
