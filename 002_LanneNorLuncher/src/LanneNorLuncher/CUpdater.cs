/*
 * Declares an updater class that has no members or behavior.
 */
using System.Windows;
using System.Windows.Controls;

namespace LanneNorLuncher
{
    public class CUpdater
    {
    }
}
