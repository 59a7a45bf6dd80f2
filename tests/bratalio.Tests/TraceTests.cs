/*
 * Checks that the trace helpers write warnings, info lines, block entry and exit markers, and
 * operation lines to System.Diagnostics.Trace listeners, in call order.
 */
using System;
using System.Diagnostics;
using System.IO;
using bratalio;
using Xunit;

namespace bratalio.Tests;

/// <summary>Tracing: categorized messages and traced code blocks.</summary>
public class TraceTests
{
    [Fact]
    public void Trace_prints_categories_and_blocks()
    {
        var output = new StringWriter();
        var listener = new TextWriterTraceListener(output);
        // The listener is added to the global listener collection, so it is removed in finally to
        // keep captured output from leaking into other tests.
        Trace.Listeners.Add(listener);
        try
        {
            trace.PrintWarning("careful {0}", 1);
            using (new TRACE("block"))
                trace.PrintInfo("inside");
            trace.PrintOperation("load\nfile");
        }
        finally { Trace.Listeners.Remove(listener); }

        var text = output.ToString();
        Assert.Contains("W: careful 1", text);
        Assert.True(text.IndexOf("[[ In “block”:") < text.IndexOf("I: inside"));
        Assert.True(text.IndexOf("I: inside") < text.IndexOf("-- Out of “block”. ]]"));
        // The newline in "load\nfile" comes out as a space, and the operation line ends with "
        // ...".
        Assert.Contains(">> * load file ...", text);
    }
}
