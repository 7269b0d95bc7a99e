using System;

namespace WelreRex
{
    /// <summary>
    /// S3 파일 목록(files.xml)의 항목 하나
    /// </summary>
    public class S3Object
    {
        /// <summary>
        /// 파일 경로 (e.g., "mandatory-binaries/7zip/7z.exe")
        /// </summary>
        public string Key { get; set; } = "";

        /// <summary>
        /// 마지막 수정 시각
        /// </summary>
        public DateTime LastModified { get; set; }

        /// <summary>
        /// 파일 크기 (바이트)
        /// </summary>
        public long Size { get; set; }
    }
}
