using System.Windows;

namespace Battleship
{
    public partial class App : Application
    {
    }
}
