// Stand-in for SQL Server for this project's tests and example: starts a private PostgreSQL 15 cluster in a temporary
// folder, loads the project's Database/*.sql into it and serves SQL Server's TDS protocol on 127.0.0.1 in front of it.
// Usage: SqlServer [--port N] [Database folder]; the port also comes from SQLSERVER_PORT, else 1433.
// It prints "Ready on 127.0.0.1:N" once the scripts are loaded, and stops its PostgreSQL on SIGTERM, SIGINT or
// when its standard input (a pipe) closes.
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Npgsql;

namespace SqlServerStandIn;

static class Program
{
    const string PgBin = "/usr/lib/postgresql/15/bin/";
    public static string ConnectionString;
    static string s_dir;
    static int s_stopped;

    static int Main(string[] args)
    {
        int port = int.TryParse(Environment.GetEnvironmentVariable("SQLSERVER_PORT"), out int p) ? p : 1433;
        string scripts = "Database";
        for (int i = 0; i < args.Length; i++)
            if (args[i] == "--port") port = int.Parse(args[++i]);
            else scripts = args[i];
        s_dir = Directory.CreateTempSubdirectory("sqlserver-standin-").FullName;
        AppDomain.CurrentDomain.ProcessExit += (s, e) => Stop();
        using var term = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; Stop(); Environment.Exit(0); });
        using var intr = PosixSignalRegistration.Create(PosixSignal.SIGINT, c => { c.Cancel = true; Stop(); Environment.Exit(0); });
        try
        {
            int errors = Start(scripts);
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            if (StdinIsPipe())
                new Thread(() => { while (Console.In.Read() >= 0) { } Stop(); Environment.Exit(0); }) { IsBackground = true }.Start();
            Console.WriteLine($"Ready on 127.0.0.1:{port}" + (errors > 0 ? $" ({errors} script batches failed)" : ""));
            while (true)
            {
                var c = listener.AcceptTcpClient();
                c.NoDelay = true;
                new Thread(new Session(c).Run) { IsBackground = true }.Start();
            }
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("SQL Server stand-in: " + e.Message);
            Stop();
            return 1;
        }
    }

    /// Makes the cluster and the database, then runs the scripts; returns how many batches failed.
    static int Start(string scripts)
    {
        if (Environment.IsPrivilegedProcess) Pg("/bin/chown", "postgres", s_dir);
        Pg(PgBin + "initdb", "-D", s_dir + "/data", "-U", "postgres", "-A", "trust", "-E", "UTF8", "--locale=C.UTF-8", "-N");
        Pg(PgBin + "pg_ctl", "-D", s_dir + "/data", "-l", s_dir + "/log", "-w", "-o",
            $"-k {s_dir} -c listen_addresses='' -c fsync=off -c synchronous_commit=off -c full_page_writes=off", "start");
        // Data lives in a PostgreSQL database named pelbero, reached over a Unix socket in the
        // temporary folder with trust authentication, so no password is checked.
        string cs = $"Host={s_dir};Username=postgres;Include Error Detail=true;Max Auto Prepare=0;";
        using (var c = new NpgsqlConnection(cs + "Database=postgres"))
        {
            c.Open();
            new NpgsqlCommand("CREATE DATABASE pelbero", c).ExecuteNonQuery();
        }
        using (var c = new NpgsqlConnection(cs + "Database=pelbero;Application Name=setup"))
        {
            c.Open();
            new NpgsqlCommand(Translator.Prelude, c).ExecuteNonQuery();
        }
        NpgsqlConnection.ClearAllPools();
        ConnectionString = cs + "Database=pelbero;Search Path=dbo,tsql,public";
        int errors = 0;
        using var pg = new NpgsqlConnection(ConnectionString);
        pg.Open();
        var eng = new Engine(pg, null);
        var files = Directory.Exists(scripts) ? Directory.GetFiles(scripts, "*.sql") : Array.Empty<string>();
        Array.Sort(files, StringComparer.Ordinal);
        foreach (var f in files)
        {
            // Only a line holding just GO splits batches; unlike sqlcmd, a count such as GO 5 is
            // not taken, so that line stays inside the batch text.
            var batches = Regex.Split(File.ReadAllText(f), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            for (int b = 0; b < batches.Length; b++)
            {
                try { eng.RunBatch(batches[b]); }
                catch (Exception e)
                {
                    errors++;
                    Console.Error.WriteLine($"{Path.GetFileName(f)}, batch {b + 1}: {e.Message}");
                }
            }
        }
        return errors;
    }

    static bool StdinIsPipe()
    {
        try { return File.ResolveLinkTarget("/proc/self/fd/0", false)?.Name.StartsWith("pipe:") == true; }
        catch (IOException) { return false; }
    }

    /// Runs a PostgreSQL tool, as user postgres when we are root.
    static void Pg(string exe, params string[] args)
    {
        var psi = new ProcessStartInfo(Environment.IsPrivilegedProcess && !exe.EndsWith("chown") ? "/usr/sbin/runuser" : exe)
        {
            RedirectStandardOutput = true, RedirectStandardError = true,
        };
        if (psi.FileName.EndsWith("runuser")) foreach (var a in new[] { "-u", "postgres", "--", exe }) psi.ArgumentList.Add(a);
        foreach (var a in args) psi.ArgumentList.Add(a);
        using var pr = Process.Start(psi);
        var err = pr.StandardError.ReadToEndAsync();
        string output = pr.StandardOutput.ReadToEnd();
        pr.WaitForExit();
        if (pr.ExitCode != 0) throw new Exception($"{Path.GetFileName(exe)} failed: {output}{err.Result}");
    }

    static void Stop()
    {
        if (Interlocked.Exchange(ref s_stopped, 1) == 1) return;
        try { Pg(PgBin + "pg_ctl", "-D", s_dir + "/data", "-m", "immediate", "-w", "stop"); } catch { }
        try { Directory.Delete(s_dir, true); } catch { }
    }
}
