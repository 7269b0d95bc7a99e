// 설치 파일 CDN의 대역(stand-in). 실제 CDN은 쓸 수 없으므로, 명령줄에서 받은 폴더를 CDN처럼 localhost 포트로 제공한다.
//   GET /auto-installer/files.xml : 폴더 안 모든 파일의 목록 (S3 ListBucketResult, 요청마다 폴더에서 새로 계산)
//   GET /{Key}                    : 해당 파일의 내용
//   그 밖의 경로                  : 404
// 사용법: dotnet run --project stubs/cdn -- <폴더> [포트, 기본 5080]
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace WelreRex.Stubs.Cdn
{
    /// <summary>
    /// 설치 파일 CDN 대역 서버
    /// </summary>
    public static class Program
    {
        private static readonly XNamespace S3_NAMESPACE = "http://s3.amazonaws.com/doc/2006-03-01/";

        /// <summary>
        /// 폴더와 포트를 받아 요청을 계속 처리
        /// </summary>
        public static async Task<int> Main(string[] args)
        {
            if (args.Length < 1 || !Directory.Exists(args[0]))
            {
                Console.Error.WriteLine("사용법: Cdn <폴더> [포트]");
                return 1;
            }

            string root = Path.GetFullPath(args[0]);
            int port = args.Length > 1 ? int.Parse(args[1]) : 5080;

            using var listener = new HttpListener();
            listener.Prefixes.Add($"http://localhost:{port}/");
            listener.Start();
            Console.WriteLine($"CDN 대역: {root} -> http://localhost:{port}/");

            while (true)
            {
                var context = await listener.GetContextAsync();
                try
                {
                    Respond(context, root);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine($"오류: {ex.Message}");
                    context.Response.Abort();
                }
            }
        }

        /// <summary>
        /// 요청 하나에 응답
        /// </summary>
        private static void Respond(HttpListenerContext context, string root)
        {
            var response = context.Response;
            string key = Uri.UnescapeDataString(context.Request.Url!.AbsolutePath.TrimStart('/'));
            string path = Path.Combine(root, key);
            Console.WriteLine($"{context.Request.HttpMethod} /{key}");

            if (context.Request.HttpMethod != "GET")
            {
                response.StatusCode = 404;
            }
            else if (key == "auto-installer/files.xml")
            {
                byte[] body = Encoding.UTF8.GetBytes(ListBucket(root).ToString());
                response.ContentType = "application/xml";
                response.OutputStream.Write(body);
            }
            else if (File.Exists(path))
            {
                response.ContentType = "application/octet-stream";
                response.ContentLength64 = new FileInfo(path).Length;
                using var file = File.OpenRead(path);
                file.CopyTo(response.OutputStream);
            }
            else
            {
                response.StatusCode = 404;
            }

            response.Close();
        }

        /// <summary>
        /// 폴더 안 모든 파일의 S3 ListBucketResult 생성
        /// </summary>
        private static XDocument ListBucket(string root)
        {
            var contents = Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories)
                .Select(file => new FileInfo(file))
                .Select(info => new XElement(S3_NAMESPACE + "Contents",
                    new XElement(S3_NAMESPACE + "Key", Path.GetRelativePath(root, info.FullName).Replace('\\', '/')),
                    new XElement(S3_NAMESPACE + "LastModified", info.LastWriteTimeUtc.ToString("o")),
                    new XElement(S3_NAMESPACE + "Size", info.Length)));

            return new XDocument(new XElement(S3_NAMESPACE + "ListBucketResult", contents));
        }
    }
}
