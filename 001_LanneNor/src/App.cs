using System;
using System.Windows;

namespace LanneNor
{
    /// <summary>
    /// 인트로를 보여주는 동안 메인창을 만들고 채널을 준비한 뒤, 인트로가 닫히면 메인창을 보여준다.
    /// </summary>
    public class App : Application
    {
        IntroDlg m_IntroDlg;
        LanneNorMain m_MainWnd;

        public App()
        {
            // 설정이 한번도 쓰이지 않았으면(Sami 키가 없으면) 기본값을 쓴다.
            if (CRegistry.SamiFamily == null)
                CRegistry.InitizeValue();

            // 처음 만들어지는 창은 인트로이므로 메인창이 닫힐 때 직접 끝낸다.
            this.ShutdownMode = ShutdownMode.OnExplicitShutdown;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            m_IntroDlg = new IntroDlg();
            m_IntroDlg.AniComplate += new EventHandler(IntroDlg_AniComplate);
            m_IntroDlg.CloseAnicomplate += new EventHandler(IntroDlg_CloseAnicomplate);
            m_IntroDlg.Show();
        }

        void IntroDlg_AniComplate(object sender, EventArgs e)
        {
            m_MainWnd = new LanneNorMain();
            m_MainWnd.InitComplate += new EventHandler(MainWnd_InitComplate);
            m_MainWnd.Closed += new EventHandler(MainWnd_Closed);
            this.MainWindow = m_MainWnd;
            m_MainWnd.InitNetwork();
        }

        void MainWnd_InitComplate(object sender, EventArgs e)
        {
            // IntroDlg는 닫힐 때 사라지는 애니메이션 후 CloseAnicomplate를 보낸다.
            m_IntroDlg.Close();
        }

        void IntroDlg_CloseAnicomplate(object sender, EventArgs e)
        {
            m_MainWnd.Show();
        }

        void MainWnd_Closed(object sender, EventArgs e)
        {
            this.Shutdown();
        }

        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [System.STAThreadAttribute()]
        public static void Main()
        {
            App app = new App();
            app.Run();
        }
    }
}
