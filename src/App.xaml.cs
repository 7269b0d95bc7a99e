using Microsoft.UI.Xaml;

namespace WelreRex
{
    /// <summary>
    /// 자동 설치 프로그램 애플리케이션
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// 애플리케이션 초기화
        /// </summary>
        public App()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 앱 시작 시 메인 윈도우 생성 및 표시
        /// </summary>
        protected override void OnLaunched(LaunchActivatedEventArgs args)
        {
            new MainWindow().Activate();
        }
    }
}
