using System.Windows;

namespace BeldaRel
{
    public partial class App : Application
    {
    }
}
