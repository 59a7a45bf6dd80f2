using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace ConsoleCalculator.Tests;

/// <summary>
/// Runs the built calculator in a tmux terminal of its own (the console input routines need a real
/// terminal: they read keys and the cursor column from it) and types at it through send-keys.
/// Everything the program writes is logged raw (pipe-pane), so bells can be counted too.
/// </summary>
sealed class Terminal : IDisposable
{
    readonly string _socket = "cc" + Guid.NewGuid().ToString("N")[..10];
    readonly string _log = Path.Combine(Path.GetTempPath(), "cc-" + Guid.NewGuid().ToString("N") + ".log");
    readonly string _status = Path.Combine(Path.GetTempPath(), "cc-" + Guid.NewGuid().ToString("N") + ".status");
    int _seen;

    public Terminal(string programFolder, params string[] args)
    {
        string dotnet = Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet";
        // The shell keeps the exit code: tmux does not always reap its pane's process here.
        string command = $"'{dotnet}' ConsoleCalculator.dll {string.Join(" ", args)}; echo $? > '{_status}'";
        File.WriteAllText(_log, "");
        Tmux("new-session", "-d", "-s", "calc", "-x", "100", "-y", "40", "-c", programFolder, command,
             ";", "pipe-pane", "-o", $"cat >> '{_log}'");
    }

    /// <summary>Raw output so far, as the terminal received it.</summary>
    public string Raw => File.ReadAllText(_log);

    /// <summary>Output with the terminal's control sequences taken out.</summary>
    public string Text => Regex.Replace(Raw, @"\x1b(\[[0-9;?]*[ -/]*[@-~]|\][^\x07\x1b]*(\x07|\x1b\\)|[()][0-9A-Za-z]|.)|\x07", "");

    /// <summary>Waits until <paramref name="text"/> appears after what earlier waits have seen, then
    /// until the program is quiet (waiting for a key: its input routines drop keys typed before).</summary>
    public Terminal Expect(string text)
    {
        var watch = Stopwatch.StartNew();
        int at;
        while ((at = Text.IndexOf(text, _seen, StringComparison.Ordinal)) < 0)
        {
            if (watch.Elapsed > TimeSpan.FromSeconds(20))
                throw new TimeoutException($"\"{text}\" did not appear. Output:\n{Text}");
            Thread.Sleep(50);
        }
        _seen = at + text.Length;
        return Settle();
    }

    Terminal Settle()
    {
        for (int length = -1; length != Raw.Length; Thread.Sleep(300))
            length = Raw.Length;
        return this;
    }

    /// <summary>Types literal characters.</summary>
    public Terminal Type(string chars) { Tmux("send-keys", "-t", "calc", "-l", chars); return Settle(); }

    /// <summary>Presses keys by tmux name, one after the other: Enter, Escape, BSpace, M-x (Alt+X), …</summary>
    public Terminal Press(params string[] keys)
    {
        foreach (string key in keys) { Tmux("send-keys", "-t", "calc", key); Settle(); }
        return this;
    }

    /// <summary>Waits for the program to end and returns its exit code.</summary>
    public int ExitCode()
    {
        var watch = Stopwatch.StartNew();
        string status;
        while ((status = File.Exists(_status) ? File.ReadAllText(_status).Trim() : "") == "")
        {
            if (watch.Elapsed > TimeSpan.FromSeconds(20))
                throw new TimeoutException("The program did not end. Output:\n" + Text);
            Thread.Sleep(100);
        }
        return int.Parse(status);
    }

    string Tmux(params string[] args)
    {
        var start = new ProcessStartInfo("tmux") { RedirectStandardOutput = true, RedirectStandardError = true };
        start.ArgumentList.Add("-L");
        start.ArgumentList.Add(_socket);
        foreach (string arg in args) start.ArgumentList.Add(arg);
        using var process = Process.Start(start)!;
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }

    public void Dispose()
    {
        Tmux("kill-server");
        File.Delete(_log);
        File.Delete(_status);
    }
}
