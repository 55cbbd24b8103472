// Stand-in for the mail service (smtp.gmail.com) used by the site's contact form.
// Listens on 127.0.0.1 with STARTTLS, accepts any login, and keeps each message as
// <stamp>.eml (raw) plus <stamp>.txt (decoded From/To/Subject headers and text body).
// Usage: Smtp [port=2525] [folder=./mail] [cert.pem] [key.pem]
using System.Buffers;
using System.Net;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using MimeKit;
using SmtpServer;
using SmtpServer.Authentication;
using SmtpServer.Protocol;
using SmtpServer.Storage;

int port = args.Length > 0 ? int.Parse(args[0]) : 2525;
string dir = Path.GetFullPath(args.Length > 1 ? args[1] : "mail");
string certPem = args.Length > 2 ? args[2] : "cert.pem", keyPem = args.Length > 3 ? args[3] : "key.pem";
Directory.CreateDirectory(dir);
// Mono 6.8's SmtpClient hard-codes SslProtocols.Default (SSL3/TLS 1.0) for STARTTLS. OpenSSL 3 allows
// TLS 1.0 only at security level 0, so point OpenSSL at a config saying so, before it is first loaded.
string sslConf = Path.Combine(Path.GetTempPath(), "smtp-stub-openssl.cnf");
File.WriteAllText(sslConf, "openssl_conf = init\n[init]\nssl_conf = ssl\n[ssl]\nsystem_default = sys\n" +
    "[sys]\nMinProtocol = TLSv1\nCipherString = DEFAULT@SECLEVEL=0\n");
Native.setenv("OPENSSL_CONF", sslConf, 1);
var cert = X509Certificate2.CreateFromPemFile(certPem, keyPem);

var options = new SmtpServerOptionsBuilder()
    .ServerName("localhost")
    .Endpoint(e => e.Endpoint(new IPEndPoint(IPAddress.Loopback, port))
        .IsSecure(false)                      // plain connect, then STARTTLS (like smtp.gmail.com:587)
        .Certificate(cert)
#pragma warning disable SYSLIB0039 // TLS 1.0/1.1 are obsolete, but Mono's SmtpClient speaks nothing newer
        .SupportedSslProtocols(SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12 | SslProtocols.Tls13)
#pragma warning restore SYSLIB0039
        .AllowUnsecureAuthentication(false)   // AUTH is offered only after STARTTLS
        .AuthenticationRequired(true))        // like Gmail: no mail without a login (any login)
    .Build();
var services = new SmtpServer.ComponentModel.ServiceProvider();
services.Add(new DelegatingUserAuthenticator((user, pass) => true));
services.Add(new FolderStore(dir));

var server = new SmtpServer.SmtpServer(options, services);
var cts = new CancellationTokenSource();
Console.CancelKeyPress += (_, e) => { e.Cancel = true; cts.Cancel(); };
AppDomain.CurrentDomain.ProcessExit += (_, _) => cts.Cancel();
Console.WriteLine($"SMTP stub listening on 127.0.0.1:{port} (STARTTLS), saving to {dir}");
try { await server.StartAsync(cts.Token); } catch (OperationCanceledException) { }

static class Native { [System.Runtime.InteropServices.DllImport("libc.so.6")] public static extern int setenv(string n, string v, int o); }

class FolderStore(string dir) : MessageStore
{
    static int _seq;

    public override Task<SmtpResponse> SaveAsync(ISessionContext context, IMessageTransaction transaction,
        ReadOnlySequence<byte> buffer, CancellationToken cancellationToken)
    {
        byte[] raw = buffer.ToArray();
        string name = $"{DateTime.UtcNow:yyyyMMdd-HHmmss-fff}-{Interlocked.Increment(ref _seq):D4}";
        string text;
        try
        {
            var msg = MimeMessage.Load(new MemoryStream(raw));
            text = $"From: {msg.From}\nTo: {msg.To}\nSubject: {msg.Subject}\n\n{msg.TextBody ?? msg.HtmlBody}";
        }
        catch (Exception ex) { text = $"(could not decode: {ex.Message})\n\n{Encoding.UTF8.GetString(raw)}"; }
        // .txt first, .eml last: once the .eml is there, both files are complete.
        WriteAtomic(Path.Combine(dir, name + ".txt"), Encoding.UTF8.GetBytes(text));
        WriteAtomic(Path.Combine(dir, name + ".eml"), raw);
        Console.WriteLine($"saved {name}.eml from {transaction.From?.User}@{transaction.From?.Host}");
        return Task.FromResult(SmtpResponse.Ok);
    }

    static void WriteAtomic(string path, byte[] data)
    {
        File.WriteAllBytes(path + ".tmp", data);
        File.Move(path + ".tmp", path, true);
    }
}
