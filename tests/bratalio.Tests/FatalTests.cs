/*
 * Checks bratalio's assertion and fatal-error paths with process termination off, so each fatal
 * error surfaces as an EFatalError whose message is the report.
 */
using System;
using bratalio;
using Xunit;

namespace bratalio.Tests;

/// <summary>Assertions and fatal-error handling (process termination stays off, as FatalCfg sets it).</summary>
public class FatalTests
{
    [Fact]
    public void Assertion_throws_EAssertionFailed()
    {
        Assert.True(assertion.Verify(true));
        Assert.Throws<EAssertionFailed>(() => assertion.Verify(false));
        Assert.Contains("x=5", Assert.Throws<EAssertionFailed>(() => assertion.FAIL("x={0}", 5)).Message);
    }

    [Fact]
    public void RaiseError_without_termination_throws_the_report()
    {
        var e = Assert.Throws<EFatalError>(() => fatal.RaiseError("Disk failure", "Volume is gone."));
        Assert.Contains("Fatal error: Disk failure", e.Message);
        Assert.Contains("Volume is gone.", e.Message);
        // The report names the calling assembly, here the test assembly.
        Assert.Contains("Source assembly: bratalio.Tests", e.Message);
    }

    [Fact]
    public void Critical_code_failure_is_fatal_and_assertions_can_be_fatal()
    {
        var e = Assert.Throws<EFatalError>(() => critical.Do(() => throw new InvalidOperationException("boom")));
        Assert.Contains("boom", e.Message);

        // UseFatalError is static, so it is switched back in finally to let other tests keep
        // getting EAssertionFailed.
        assertion.UseFatalError = true;
        try { Assert.Contains(assertion.FailureCategoryName, Assert.Throws<EFatalError>(() => assertion.FAIL("broken")).Message); }
        finally { assertion.UseFatalError = false; }
    }

    [Fact]
    public void Dispatcher_caller_stack_is_saved_for_fatal_reports()
    {
        // A stack is attached only while a saver is alive: null before, the saver's CurrentStack
        // inside the using, null again after it is disposed.
        Assert.Null(new FatalErrorArgs(null, "c").DispatcherCallerStack);
        using (var saver = new DispatcherCallerStackSaver())
            Assert.Same(saver.CurrentStack, new FatalErrorArgs(null, "c").DispatcherCallerStack);
        Assert.Null(new FatalErrorArgs(null, "c").DispatcherCallerStack);
    }
}
