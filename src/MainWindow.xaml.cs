/*
 * Runs a one-window batch installer: the install handler collects the ticked checkboxes into an
 * ordered list, loads one file listing from the CDN, and installs the items one after another.
 * Each item is routed by its display name to an install method. Most of these methods pick a file
 * from the cached listing by key prefix, download it into a shared temp folder, and run it
 * elevated, with exit code zero counting as success. The _isInstalling flag and the disabled
 * buttons stop a second run from starting, and the app from closing, while a run is in progress.
 * The listing cache must be filled before any InstallFromS3 call and is cleared at the end of a
 * run, along with the temp folder.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Win32;

namespace WelreRex
{
    /// <summary>
    /// 자동 설치 프로그램 메인 윈도우
    /// </summary>
    public sealed partial class MainWindow : Window
    {
        // ============================================
        // 상수 및 설정
        // ============================================

        private static readonly string INSTALLER_CDN_URL = Environment.GetEnvironmentVariable("WELREREX_CDN_URL") ?? "https://installer-cdn.example";
        /// <summary>
        /// Shared download folder; each installer is saved here under the last segment of its key,
        /// so two items with the same file name would overwrite each other. It is created in the
        /// constructor and deleted as a whole after a run.
        /// </summary>
        private static readonly string INSTALLER_TEMP_FOLDER = Path.Combine(Path.GetTempPath(), "WelreRex");
        /// <summary>
        /// A single static client serves both the listing fetch and every download, so its default
        /// headers apply to all of those requests.
        /// </summary>
        private static readonly HttpClient _httpClient = new HttpClient();

        // ============================================
        // 멤버 변수
        // ============================================

        private bool _isInstalling = false;
        /// <summary>
        /// Flipped before use in SelectAllButton_Click, so a starting value of true makes the first
        /// click clear every box. Ticking a single box by hand does not update it.
        /// </summary>
        private bool _allSelected = true;  // 전체 선택 상태 추적
        /// <summary>
        /// Filled once at the start of each install run and read by InstallFromS3; it is null
        /// outside a run.
        /// </summary>
        private List<S3Object>? _s3FileCache = null;  // S3 파일 목록 캐시

        // ============================================
        // 초기화
        // ============================================

        /// <summary>
        /// 메인 윈도우 초기화
        /// </summary>
        public MainWindow()
        {
            // Must run first, because the setup calls below use named controls that it creates.
            InitializeComponent();

            // 커스텀 타이틀바 설정
            SetupTitleBar();

            // 선택 버튼 텍스트 초기화
            UpdateSelectAllButtonText();

            // 임시 폴더 생성
            Directory.CreateDirectory(INSTALLER_TEMP_FOLDER);

            // HTTP 클라이언트 설정
            _httpClient.DefaultRequestHeaders.Add("User-Agent", "WelreRex");
        }

        /// <summary>
        /// 커스텀 타이틀바 설정
        /// </summary>
        private void SetupTitleBar()
        {
            // 기본 타이틀바 텍스트 제거
            ExtendsContentIntoTitleBar = true;
            // Once content extends into the title bar, the element passed here acts as the
            // window's drag region.
            SetTitleBar(AppTitleBar);

            // 타이틀바 배경색 투명하게 설정
            if (this.AppWindow.TitleBar != null)
            {
                var appWindowTitleBar = this.AppWindow.TitleBar;
                // Transparent caption-button backgrounds let the custom title bar show through
                // behind the system buttons, whether the window is active or inactive.
                appWindowTitleBar.ButtonBackgroundColor = Microsoft.UI.Colors.Transparent;
                appWindowTitleBar.ButtonInactiveBackgroundColor = Microsoft.UI.Colors.Transparent;
            }
        }

        // ============================================
        // 이벤트 핸들러
        // ============================================

        /// <summary>
        /// 모두 선택 버튼 클릭
        /// </summary>
        private void SelectAllButton_Click(object sender, RoutedEventArgs e)
        {
            // The flag is flipped first and then the same value goes to every box, so all boxes
            // end up checked or all unchecked, whatever their individual states were before.
            _allSelected = !_allSelected;

            // 모든 체크박스 선택/해제
            Chk7Zip.IsChecked = _allSelected;
            ChkTMVirtualPortDriver.IsChecked = _allSelected;
            ChkTMUSBDriver.IsChecked = _allSelected;
            ChkEUm30Utility.IsChecked = _allSelected;
            ChkEpsonMonitoring.IsChecked = _allSelected;
            ChkEpsonDriver.IsChecked = _allSelected;
            ChkFTDIVCP.IsChecked = _allSelected;
            ChkKovanVPOS.IsChecked = _allSelected;
            ChkKovanAgent.IsChecked = _allSelected;
            ChkLorleZoKiosk.IsChecked = _allSelected;
            ChkZOOKAppAgent.IsChecked = _allSelected;

            // 버튼 텍스트 업데이트
            UpdateSelectAllButtonText();
        }

        /// <summary>
        /// 선택 버튼 텍스트 업데이트
        /// </summary>
        private void UpdateSelectAllButtonText()
        {
            // The label names the action the next click will take: when everything is selected, it
            // offers to clear.
            SelectAllButton.Content = _allSelected ? "선택 해제" : "모두 선택";
        }

        /// <summary>
        /// 설치 버튼 클릭
        /// </summary>
        private async void InstallButton_Click(object sender, RoutedEventArgs e)
        {
            // Blocks re-entry while an earlier click is still awaiting installers.
            if (_isInstalling) return;

            // The buttons are disabled before the first await, so the user cannot change the
            // selection or start another run partway through.
            _isInstalling = true;
            InstallButton.IsEnabled = false;
            SelectAllButton.IsEnabled = false;

            // 선택된 항목 수집
            var selectedItems = new List<(string Name, CheckBox CheckBox)>
            {
                ("7-Zip", Chk7Zip),
                ("TM Virtual Port Driver", ChkTMVirtualPortDriver),
                ("TMUSB Device Driver", ChkTMUSBDriver),
                ("EU-m30 Utility", ChkEUm30Utility),
                ("Epson Monitoring Tool", ChkEpsonMonitoring),
                ("EPSON Advanced Printer Driver 6 for EU-m30", ChkEpsonDriver),
                ("FTDI VCP or D2xx Drivers", ChkFTDIVCP),
                ("KOVAN VPOS PlusLite", ChkKovanVPOS),
                ("LorleZo Self-POS Agent for KOVAN", ChkKovanAgent),
                ("LorleZo Self-POS Kiosk for RenneLix", ChkLorleZoKiosk),
                ("ZOOKAppAgent", ChkZOOKAppAgent)
            }.Where(item => item.CheckBox.IsChecked == true).ToList();

            // When nothing is checked, the flag and buttons are restored so the user can choose
            // again; the log and progress bar are left untouched.
            if (selectedItems.Count == 0)
            {
                await ShowErrorDialog("설치할 항목을 선택해주세요.");
                _isInstalling = false;
                InstallButton.IsEnabled = true;
                SelectAllButton.IsEnabled = true;
                return;
            }

            // 로그 초기화
            LogText.Text = "";

            // 프로그레스 바 초기화
            OverallProgress.Maximum = selectedItems.Count;
            // Maximum equals the item count and Value is set to the item's position after each
            // install. For example, three items move the bar to 1, 2 and then 3 out of 3.
            OverallProgress.Value = 0;

            // 설치 시작 로그
            AddLog("========================================");
            AddLog("설치를 시작합니다...");
            AddLog($"총 {selectedItems.Count}개 항목을 설치합니다.");
            AddLog("========================================\n");

            // S3 파일 목록을 한 번만 로드 (캐싱)
            try
            {
                // The listing is fetched once, before the loop, so every item reads the same
                // snapshot. If the fetch fails, the run stops before anything is installed and the
                // buttons are re-enabled.
                _s3FileCache = await GetS3FileList();
            }
            catch (Exception ex)
            {
                AddLog($"S3 파일 목록 로드 실패: {ex.Message}");
                _isInstalling = false;
                InstallButton.IsEnabled = true;
                SelectAllButton.IsEnabled = true;
                return;
            }

            // 각 선택된 항목 설치
            int currentIndex = 0;
            // Items run strictly in the order of the list above, and each one is awaited before
            // the next starts.
            foreach (var item in selectedItems)
            {
                currentIndex++;
                StatusText.Text = $"설치 중... ({currentIndex}/{selectedItems.Count}) - {item.Name}";
                AddLog($"[{currentIndex}/{selectedItems.Count}] {item.Name} 설치 중...");

                // 항목 설치
                bool success = await InstallItem(item.Name);

                // A failed item is only logged; the loop goes on, and the closing messages still
                // report completion.
                if (!success)
                {
                    AddLog($"✗ {item.Name} 설치 실패\n");
                }

                // 프로그레스 바 업데이트
                OverallProgress.Value = currentIndex;
            }

            // 임시 파일 정리
            CleanupTempFiles(INSTALLER_TEMP_FOLDER);

            // 완료
            StatusText.Text = "설치 완료!";
            // These closing lines are written whether or not any item failed.
            AddLog("========================================");
            AddLog("모든 설치가 완료되었습니다!");
            AddLog("========================================");

            // S3 캐시 클리어
            _s3FileCache = null;

            // The install button stays disabled after a run. Only the flag is reset here, which
            // lets CancelButton_Click exit the app.
            _isInstalling = false;
            InstallButton.Content = "완료";
            CancelButton.Content = "닫기";
        }

        /// <summary>
        /// 닫기 버튼 클릭
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Closing is ignored during a run, so the app cannot exit while an installer is still
            // being awaited.
            if (_isInstalling) return;

            Application.Current.Exit();
        }

        // ============================================
        // 설치 로직
        // ============================================

        private async Task<bool> InstallItem(string itemName)
        {
            try
            {
                // Routing uses exact display-name strings, which must match those in
                // InstallButton_Click's list. An unmatched name falls to the default branch, which
                // logs a message and reports success.
                switch (itemName)
                {
                    case "7-Zip":
                        return await Install7Zip();

                    case "TM Virtual Port Driver":
                        return await InstallVirtualPortDriver();

                    case "TMUSB Device Driver":
                        return await InstallTMUSBDriver();

                    case "EU-m30 Utility":
                        return await InstallEpsonUtility();

                    case "Epson Monitoring Tool":
                        return await InstallEpsonMonitoringTool();

                    case "EPSON Advanced Printer Driver 6 for EU-m30":
                        return await InstallEpsonDriver();

                    case "FTDI VCP or D2xx Drivers":
                        return await InstallFtdiDriver();

                    case "KOVAN VPOS PlusLite":
                        return await InstallKovanVpos();

                    case "LorleZo Self-POS Agent for KOVAN":
                        return await InstallKovanAgent();

                    case "LorleZo Self-POS Kiosk for RenneLix":
                        return await InstallLorleZoKiosk();

                    case "ZOOKAppAgent":
                        return await InstallZOOKAppAgent();

                    default:
                        AddLog($"  {itemName}은(는) 아직 구현되지 않았습니다.");
                        return true;
                }
            }
            catch (Exception ex)
            {
                // Any exception that escapes an install method becomes a false result here, so the
                // caller's loop keeps going.
                AddLog($"  오류 발생: {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// An existing installation counts as success and skips the download entirely.
        /// </summary>
        private async Task<bool> Install7Zip()
        {
            try
            {
                // 이미 설치되어 있는지 확인 (레지스트리에서 확인)
                if (Is7ZipInstalled())
                {
                    return true;
                }

                // S3 경로
                string s3Path = "mandatory-binaries/7zip/";

                // S3에서 가장 최근 EXE 파일 다운로드 후 설치
                return await InstallFromS3(s3Path, ".exe", "/S", "7-Zip");
            }
            catch (Exception ex)
            {
                AddLog($"  7-Zip 설치 중 오류: {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Checks run in order: the native registry key, then the 32-bit redirected key, then two
        /// fixed program paths. The first hit returns true, and any exception returns false, so the
        /// item gets installed.
        /// </summary>
        private bool Is7ZipInstalled()
        {
            try
            {
                // 레지스트리에서 7-Zip 설치 여부 확인
                using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\7-Zip"))
                {
                    if (key != null)
                        return true;
                }

                using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\7-Zip"))
                {
                    if (key != null)
                        return true;
                }

                // 일반적인 설치 경로 확인
                string[] commonPaths = {
                    @"C:\Program Files\7-Zip\7zFM.exe",
                    @"C:\Program Files (x86)\7-Zip\7zFM.exe"
                };

                foreach (var path in commonPaths)
                {
                    if (File.Exists(path))
                        return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        private async Task<bool> InstallVirtualPortDriver()
        {
            string s3Path = "mandatory-binaries/epson-eum30/virtual-port-driver/";
            // An empty argument string runs the installer with its own interactive UI.
            return await InstallFromS3(s3Path, ".exe", "", "TM Virtual Port Driver");
        }

        private async Task<bool> InstallTMUSBDriver()
        {
            string s3Path = "mandatory-binaries/epson-eum30/tmusb-driver/";

            // Windows 10/11은 TMUSB800d, 그 외는 TMUSB710c
            bool isWin10Or11 = Environment.OSVersion.Version.Major >= 10;
            // A major version of 10 or higher selects the newer file. For example, a system
            // reporting major version 6 gets the older driver.
            string specificFile = isWin10Or11 ? "TMUSB800d.exe" : "TMUSB710c.exe";

            // Passing a specific file name switches InstallFromS3 from newest-file selection to an
            // exact file-name lookup under the prefix.
            return await InstallFromS3(s3Path, ".exe", "", "TMUSB Device Driver", specificFile);
        }

        private async Task<bool> InstallEpsonUtility()
        {
            string s3Path = "mandatory-binaries/epson-eum30/utility/";
            return await InstallFromS3(s3Path, ".exe", "", "EU-m30 Utility");
        }

        private async Task<bool> InstallEpsonMonitoringTool()
        {
            string s3Path = "mandatory-binaries/epson-eum30/monitoring-tool/";
            // The product name passed here appears only in log messages, so it can differ from the
            // checkbox's display name.
            return await InstallFromS3(s3Path, ".exe", "", "EPSON Monitoring Tool");
        }

        private async Task<bool> InstallEpsonDriver()
        {
            string s3Path = "mandatory-binaries/epson-eum30/advanced-printer-driver/";
            return await InstallFromS3(s3Path, ".exe", "", "EPSON Advanced Printer Driver");
        }

        private async Task<bool> InstallFtdiDriver()
        {
            string s3Path = "mandatory-binaries/ftdi-vcp/";
            // The argument string goes to the installer as written, so its case matters to that
            // installer.
            return await InstallFromS3(s3Path, ".exe", "/s", "FTDI VCP or D2xx Drivers");
        }

        private async Task<bool> InstallKovanVpos()
        {
            string s3Path = "mandatory-binaries/kovan-vpos/";
            return await InstallFromS3(s3Path, ".exe", "", "KOVAN VPOS PlusLite");
        }

        private async Task<bool> InstallKovanAgent()
        {
            string s3Path = "mandatory-binaries/kovan-ajaxplugin/";
            return await InstallFromS3(s3Path, ".exe", "", "LorleZo Self-POS Agent for KOVAN");
        }

        private async Task<bool> InstallLorleZoKiosk()
        {
            string s3Path = "mandatory-binaries/kiosk-app/";
            return await InstallFromS3(s3Path, ".exe", "", "LorleZo Self-POS Kiosk for RenneLix");
        }

        private async Task<bool> InstallZOOKAppAgent()
        {
            try
            {
                // This item is downloaded from a fixed address instead of the listing, so it does
                // not depend on the cache.
                string url = "https://help.kovan.com/ZOOKAppAgentSetup.exe";
                string fileName = "ZOOKAppAgentSetup.exe";

                // 다운로드
                string tempPath = Path.Combine(INSTALLER_TEMP_FOLDER, fileName);
                // FileMode.Create truncates any earlier file with this name. The stream is closed
                // before the installer runs, so the file is not held open.
                using (var fileStream = new FileStream(tempPath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    using var stream = await _httpClient.GetStreamAsync(url);
                    await stream.CopyToAsync(fileStream);
                }

                // 실행
                return await ExecuteInstaller(tempPath, "/SILENT");
            }
            catch (Exception ex)
            {
                AddLog($"  ZOOKAppAgent 설치 중 오류: {ex.Message}");
                return false;
            }
        }

        // ============================================
        // 유틸리티 메서드
        // ============================================

        /// <summary>
        /// 설치 파일 실행
        /// </summary>
        private async Task<bool> ExecuteInstaller(string installerPath, string arguments, bool needsWorkingDirectory = false)
        {
            // The runas verb requires UseShellExecute to be true and asks for elevation. If the
            // user declines, Process.Start throws, and the caller's catch logs this as a failure.
            var processStartInfo = new ProcessStartInfo
            {
                FileName = installerPath,
                Arguments = arguments,
                UseShellExecute = true,
                Verb = "runas"  // 관리자 권한으로 실행
            };

            // InstallShield 등은 working directory 필요
            if (needsWorkingDirectory)
            {
                // The working directory is the installer's own folder, with the temp path as a
                // fallback when no directory can be taken from the path.
                processStartInfo.WorkingDirectory = Path.GetDirectoryName(installerPath) ?? Path.GetTempPath();
            }

            using (var process = Process.Start(processStartInfo))
            {
                if (process == null)
                {
                    AddLog("  설치 프로세스를 시작할 수 없습니다.");
                    return false;
                }

                // Only the launched process is awaited; any nonzero exit code counts as failure.
                await process.WaitForExitAsync();

                if (process.ExitCode != 0)
                {
                    AddLog($"  설치 실패 (종료 코드: {process.ExitCode})");
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// S3에서 파일 설치
        /// </summary>
        /// <param name="pathPrefix">S3 경로 prefix (e.g., "mandatory-binaries/7zip/")</param>
        /// <param name="fileExtension">파일 확장자 필터 (e.g., ".exe", ".msi")</param>
        /// <param name="installArgs">설치 인자</param>
        /// <param name="productName">제품 이름 (로그 출력용)</param>
        /// <param name="specificFileName">특정 파일명 (선택사항)</param>
        private async Task<bool> InstallFromS3(string pathPrefix, string fileExtension, string installArgs, string productName, string? specificFileName = null)
        {
            try
            {
                // S3 파일 목록 가져오기
                if (_s3FileCache == null || _s3FileCache.Count == 0)
                {
                    AddLog("  S3 파일 목록이 없습니다.");
                    return false;
                }

                // 가장 최근 파일 찾기
                S3Object? latestFile;

                // Exact-name lookup takes the first key under the prefix whose final segment
                // matches, ignoring case; the extension filter is not applied on this branch.
                if (specificFileName != null)
                {
                    // 특정 파일명 검색
                    latestFile = _s3FileCache
                        .Where(f => f.Key.StartsWith(pathPrefix, StringComparison.OrdinalIgnoreCase))
                        .FirstOrDefault(f => Path.GetFileName(f.Key).Equals(specificFileName, StringComparison.OrdinalIgnoreCase));

                    if (latestFile == null)
                    {
                        AddLog($"  {specificFileName}을(를) 찾을 수 없습니다.");
                        return false;
                    }
                }
                else
                {
                    // 최신 파일 찾기
                    var candidates = _s3FileCache
                        .Where(f => f.Key.StartsWith(pathPrefix, StringComparison.OrdinalIgnoreCase) &&
                                    f.Key.EndsWith(fileExtension, StringComparison.OrdinalIgnoreCase))
                        .OrderByDescending(f => f.LastModified)
                        .ToList();

                    // No key under the prefix with the wanted extension means the item fails
                    // without a download.
                    if (candidates.Count == 0)
                    {
                        AddLog($"  {productName}을(를) 찾을 수 없습니다.");
                        return false;
                    }

                    // Candidates are sorted by LastModified with the newest first. For example, if
                    // setup-1.exe and setup-2.exe sit under the prefix and setup-1.exe was
                    // uploaded later, setup-1.exe is chosen regardless of name. Keys in deeper
                    // subfolders also match, because only the start of the key is compared.
                    latestFile = candidates.First();
                }

                // The local file takes only the last key segment, so any folder structure in the
                // key is dropped.
                string fileName = Path.GetFileName(latestFile.Key);

                // 다운로드 URL 구성
                string downloadUrl = $"{INSTALLER_CDN_URL}/{latestFile.Key}";

                // 파일 다운로드
                string tempPath = Path.Combine(INSTALLER_TEMP_FOLDER, fileName);

                // The file is fully written and closed before ExecuteInstaller runs it.
                using (var fileStream = new FileStream(tempPath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    using var stream = await _httpClient.GetStreamAsync(downloadUrl);
                    await stream.CopyToAsync(fileStream);
                }

                // 설치 실행
                return await ExecuteInstaller(tempPath, installArgs);
            }
            catch (Exception ex)
            {
                AddLog($"  {productName} 설치 중 오류: {ex.Message}");
                return false;
            }
        }


        /// <summary>
        /// S3 파일 목록 가져오기
        /// </summary>
        private async Task<List<S3Object>> GetS3FileList()
        {
            // The listing is read from a fixed key under the CDN base, and that base can be
            // overridden through an environment variable.
            string filesXmlUrl = $"{INSTALLER_CDN_URL}/auto-installer/files.xml";

            try
            {
                string xmlContent = await _httpClient.GetStringAsync(filesXmlUrl);
                var doc = System.Xml.Linq.XDocument.Parse(xmlContent);
                // Elements in the S3 listing format are namespace-qualified; looking them up
                // without this namespace would find nothing and yield an empty list.
                System.Xml.Linq.XNamespace ns = "http://s3.amazonaws.com/doc/2006-03-01/";

                // Missing elements fall back to an empty key, the minimum date and a size of zero.
                // Malformed values throw and get wrapped below, and a document without a root
                // yields an empty list.
                var contents = doc.Root?.Elements(ns + "Contents")
                    .Select(content => new S3Object
                    {
                        Key = content.Element(ns + "Key")?.Value ?? "",
                        LastModified = DateTime.Parse(content.Element(ns + "LastModified")?.Value ?? DateTime.MinValue.ToString()),
                        Size = long.Parse(content.Element(ns + "Size")?.Value ?? "0")
                    })
                    .ToList();

                return contents ?? new List<S3Object>();
            }
            catch (Exception ex)
            {
                // The error is rethrown with context, so InstallButton_Click logs it and stops the
                // run.
                throw new Exception($"S3 파일 목록 가져오기 실패: {ex.Message}", ex);
            }
        }

        /// <summary>
        /// 임시 파일 정리
        /// </summary>
        private void CleanupTempFiles(params string[] paths)
        {
            // Each path is handled on its own: a file is deleted, otherwise a directory is deleted
            // recursively. A failure on one path is swallowed and does not stop the rest.
            foreach (var path in paths)
            {
                try
                {
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                    else if (Directory.Exists(path))
                    {
                        Directory.Delete(path, true);
                    }
                }
                catch
                {
                    // 정리 실패는 무시
                }
            }
        }

        /// <summary>
        /// 로그 메시지 추가
        /// </summary>
        private void AddLog(string message)
        {
            // Queuing onto the window's dispatcher lets this be called from any thread, and
            // entries are appended in the order they were queued. The TryEnqueue result is
            // ignored.
            this.DispatcherQueue.TryEnqueue(() =>
            {
                // A newline goes only between entries, so the log never starts with a blank line
                // after being cleared.
                if (!string.IsNullOrEmpty(LogText.Text))
                {
                    LogText.Text += "\n";
                }

                // Each entry is stamped with the local time in 24-hour form, and the viewer then
                // scrolls to its bottom so the newest line stays visible.
                LogText.Text += $"[{DateTime.Now:HH:mm:ss}] {message}";

                // 자동 스크롤
                LogScrollViewer.ChangeView(null, LogScrollViewer.ScrollableHeight, null);
            });
        }

        /// <summary>
        /// 오류 다이얼로그 표시
        /// </summary>
        private async Task ShowErrorDialog(string message)
        {
            // A ContentDialog in a desktop window needs its XamlRoot set to the window content's
            // root before it can be shown.
            var dialog = new ContentDialog
            {
                Title = "오류",
                Content = message,
                CloseButtonText = "확인",
                XamlRoot = this.Content.XamlRoot
            };

            // Awaiting the dialog means the install handler restores its buttons only after the
            // dialog is dismissed.
            await dialog.ShowAsync();
        }
    }
}
