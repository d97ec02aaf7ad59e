/*
 * Starts the WPF application. The constructor shows a modal message box, then opens Window1, and
 * Main sets a startup URI before Run starts the message loop.
 */
using System;
using System.Windows;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace LanneNorLuncher
{
    public class App : Application
    {
        Window1 UpdateDlg;
        public App()
        {
            UpdateDlg = new Window1();
            MessageBox.Show("몬스터TV2 기능개선을 위해서 업데이트합니다"); 
            UpdateDlg.Show();
            // Window1이 MainWindow이므로 업데이트 창이 닫히면 프로그램도 끝난다.
            ShutdownMode = ShutdownMode.OnMainWindowClose;
        }
        [System.Diagnostics.DebuggerNonUserCode]
        public void InitializeComponent()
        {
            this.StartupUri = new System.Uri("myPrograssBar.xaml", System.UriKind.Relative);
        }

        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [System.STAThreadAttribute()]
        [System.Diagnostics.DebuggerNonUserCode()]
        public static void Main()
        {

            
            // Constructing App blocks here until the message box is dismissed, because
            // MessageBox.Show is modal.
            App app = new App();

            app.InitializeComponent();

            app.Run();

        }
    }
}
