/*
 * Tests orc_user's functions by writing entries under a prefix and an index range and reading them
 * back; 0 means success and any other result means failure. Index ranges include both ends, and
 * reads and writes come in an array form and a single-entry ref form. Loggers write to
 * "<name>.log" and reports to "<prefix>.rpt" in the working directory. The tests delete those
 * files first so that earlier runs leave no lines behind. Remote rem_ calls take a server name and
 * keep that server's entries apart from the local ones.
 */
using System.IO;
using System.Threading;
using Xunit;

// orc_user.cs against the orc_user.dll stand-in in stubs/orc_user. Each test uses prefixes of
// its own, since the store lives as long as the test process.
public class OrcUserTests
{
    static orc_user.CS_CHAN_CONFIG Channel(string tag, string units)
    {
        // Fills both chan.an and chan.dig, strings and the numbers after them, so the read-back
        // can show that each field survives the write.
        orc_user.CS_CHAN_CONFIG config = new orc_user.CS_CHAN_CONFIG { tag = tag, desc = "Feed pump outlet", type = 1 };
        config.chan.an.units = units;
        config.chan.an.scale = 2.5f;
        config.chan.an.al_lo_message = "low";
        config.chan.dig.al_priority = 7;
        config.chan.dig.al_message = "tripped";
        return config;
    }

    [Fact]
    public void AnalogValuesGoBackAndForthInArrayAndSingleForms()
    {
        // The range 4 to 6 includes both ends, so it takes exactly the three values given.
        Assert.Equal(0, orc_user.orc_write_an("A1", 4, 6, new[] { 1.5f, -2f, 300.25f }));
        float[] values = new float[3];
        Assert.Equal(0, orc_user.orc_read_an("A1", 4, 6, values));
        Assert.Equal(new[] { 1.5f, -2f, 300.25f }, values);

        float single = 42.5f;
        Assert.Equal(0, orc_user.orc_write_an("A1", 5, 5, ref single));
        float read = 0;
        Assert.Equal(0, orc_user.orc_read_an("A1", 5, 5, ref read));
        Assert.Equal(42.5f, read);
        // Entry 6 still holds 300.25 because the single write to 5 touched only that entry.
        Assert.Equal(0, orc_user.orc_read_an("A1", 6, 6, ref read));
        Assert.Equal(300.25f, read);
    }

    [Fact]
    public void DigitalStatusIsStoredPerEntry()
    {
        orc_user.CS_D_STATUS[] written = { new orc_user.CS_D_STATUS { status = 1, alarm = 1 }, new orc_user.CS_D_STATUS { status = 0, unack = 3 } };
        Assert.Equal(0, orc_user.orc_write_dig("D1", 1, 2, written));
        orc_user.CS_D_STATUS second = new orc_user.CS_D_STATUS();
        // Reading 2 to 2 returns only the second entry written, whose unack is 3.
        Assert.Equal(0, orc_user.orc_read_stat("D1", 2, 2, ref second));
        Assert.Equal(3, second.unack);
        orc_user.CS_D_STATUS[] read = new orc_user.CS_D_STATUS[2];
        Assert.Equal(0, orc_user.orc_read_stat("D1", 1, 2, read));
        // Assert.Equal compares the structs field by field, so every field of both entries has to
        // come back.
        Assert.Equal(written, read);
    }

    [Fact]
    public void ChannelConfigurationKeepsItsTextAndTheNumbersAfterIt()
    {
        orc_user.CS_CHAN_CONFIG[] written = { Channel("FT101", "m3/h"), Channel("TT102", "degC") };
        Assert.Equal(0, orc_user.orc_write_config("C1", 1, 2, written));
        orc_user.CS_CHAN_CONFIG read = new orc_user.CS_CHAN_CONFIG();
        Assert.Equal(0, orc_user.orc_read_config("C1", 2, 2, ref read));
        Assert.Equal("TT102", read.tag);
        Assert.Equal("Feed pump outlet", read.desc);
        Assert.Equal(1, read.type);
        Assert.Equal("degC", read.chan.an.units);
        Assert.Equal(2.5f, read.chan.an.scale);
        Assert.Equal("low", read.chan.an.al_lo_message);
        Assert.Equal(7, read.chan.dig.al_priority);
        Assert.Equal("tripped", read.chan.dig.al_message);
    }

    [Fact]
    public void AnEnabledLoggerWritesTextAndCommandsToItsFile()
    {
        // File.Delete does nothing when the file is missing, so this also works on a first run.
        File.Delete("testlog.log");
        // Writing to a logger that has not been enabled fails.
        Assert.NotEqual(0, orc_user.orc_write_logtext("testlog", "before"));
        Assert.Equal(0, orc_user.orc_enable_logger("testlog"));
        Assert.Equal(0, orc_user.orc_write_logtext("testlog", "pump started"));
        // The command character becomes a line of its own in the file, as the last assertion
        // shows.
        Assert.Equal(0, orc_user.orc_control_logger("testlog", 'P'));
        Assert.Equal(0, orc_user.orc_disable_logger("testlog"));
        // Once the logger is disabled, both text and commands fail and nothing more reaches the
        // file.
        Assert.NotEqual(0, orc_user.orc_write_logtext("testlog", "after"));
        Assert.NotEqual(0, orc_user.orc_control_logger("testlog", 'Q'));
        Assert.Equal(new[] { "pump started", "P" }, File.ReadAllLines("testlog.log"));
    }

    [Fact]
    public void AReportListsTheTaggedEntries()
    {
        File.Delete("R1.rpt");
        Assert.Equal(0, orc_user.orc_start_reports("R1"));
        orc_user.CS_CHAN_CONFIG config = Channel("PT7", "bar");
        // Only entry 3 gets a configuration; entry 4 has a value but no tag and is left out of the
        // report.
        Assert.Equal(0, orc_user.orc_write_config("R1", 3, 3, ref config));
        float value = 4.5f;
        Assert.Equal(0, orc_user.orc_write_an("R1", 3, 3, ref value));
        Assert.Equal(0, orc_user.orc_write_an("R1", 4, 4, ref value));
        Assert.Equal(0, orc_user.orc_finish_reports("R1"));
        Assert.Equal(new[] { "3\tPT7\t4.5\tbar" }, File.ReadAllLines("R1.rpt"));
        // The report was already finished, so finishing it again fails.
        Assert.NotEqual(0, orc_user.orc_finish_reports("R1"));
    }

    [Fact]
    public void WaitUpdateReturnsOnceTheEntryIsWritten()
    {
        float value = 1;
        Assert.Equal(0, orc_user.orc_write_an("W1", 2, 2, ref value));
        // A write marks the entry as updated, so this wait returns at once.
        Assert.Equal(0, orc_user.orc_wait_update("W1", 2));

        Assert.Equal(0, orc_user.orc_clear_sig("W1", 2));
        // After clear_sig, the wait below has to block until this thread writes about 200 ms
        // later.
        Thread writer = new Thread(() => { Thread.Sleep(200); float v = 2; orc_user.orc_write_an("W1", 2, 2, ref v); });
        writer.Start();
        Assert.Equal(0, orc_user.orc_wait_update("W1", 2));
        writer.Join();

        // There has been no write since the last wait, so this wait fails instead of returning 0.
        Assert.NotEqual(0, orc_user.orc_wait_update("W1", 2));
    }

    [Fact]
    public void RemoteCallsActOnTheNamedServersOwnStore()
    {
        float[] values = { 9.5f, 8.5f };
        Assert.Equal(0, orc_user.rem_write_an("plant2", "S1", 1, 2, values));
        float[] read = new float[2];
        Assert.Equal(0, orc_user.rem_read_an("plant2", "S1", 1, 2, read));
        Assert.Equal(values, read);
        // The local S1 entries were never written, so they read as 0.
        Assert.Equal(0, orc_user.orc_read_an("S1", 1, 2, read));
        Assert.Equal(new[] { 0f, 0f }, read);
        // plant3 keeps its own store, so it reads zeros as well.
        Assert.Equal(0, orc_user.rem_read_an("plant3", "S1", 1, 2, read));
        Assert.Equal(new[] { 0f, 0f }, read);

        File.Delete("remlog.log");
        Assert.Equal(0, orc_user.rem_enable_logger("plant2", "remlog"));
        Assert.Equal(0, orc_user.rem_control_logger("plant2", "remlog", 'S'));
        // The logger was enabled on plant2 only, so the local call fails.
        Assert.NotEqual(0, orc_user.orc_control_logger("remlog", 'L'));
        Assert.Equal(0, orc_user.rem_disable_logger("plant2", "remlog"));
        Assert.NotEqual(0, orc_user.rem_control_logger("plant2", "remlog", 'T'));
        // Only the command sent while the remote logger was enabled reached the file.
        Assert.Equal(new[] { "S" }, File.ReadAllLines("remlog.log"));
    }
}
