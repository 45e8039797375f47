/*
 * Tests the card-printing queue and the file-code lookup by calling CardQueueBLL and OpenCode
 * directly, with no HTTP route in between. Each test first saves its rows through the fixture's
 * database context, then builds the business object for a lab, so the rows exist before the queue
 * or lookup reads them. One test creates a second database, points a second lab name at it through
 * the shared configuration, and drops the database again whatever the outcome.
 */
using IXSAVIO.Business;
using IXSAVIO.Business.Helper;
using IXSAVIO.Model.Model;
using IXSAVIO.Util;
using Microsoft.EntityFrameworkCore;
using Npgsql;

namespace IXSAVIO.Tests;

/// <summary>The parts of the desktop companion that run without Windows: its card queue and its file-code lookup.</summary>
[Collection("api")]
public class DesktopTests(ApiFixture api)
{
    [Fact]
    public void PrinterDeviceReadsTheCardQueueAndMarksACardPrinted()
    {
        int id;
        using (var db = api.Db())
        {
            // A six-character random suffix keeps the card code distinct on the shared database.
            // The ID is read only after SaveChanges has assigned it.
            var card = new CardQueue { cardCode = "C-" + Guid.NewGuid().ToString("N")[..6], cardName = "علي", cardMembership = "Gold" };
            db.CardQueues.Add(card);
            db.SaveChanges();
            id = card.ID;
        }
        var queue = new CardQueueBLL(ApiFixture.LabId);
        Assert.Contains(queue.GetAllCardQueues(), c => c.ID == id && c.cardName == "علي");

        // One affected row is expected. The card then drops out of the listing but stays in the
        // table with IsPrinted set, so the queue lists only unprinted cards.
        Assert.Equal(1, queue.UpdatePrintAsPrinted(id));
        Assert.DoesNotContain(queue.GetAllCardQueues(), c => c.ID == id);
        using (var db = api.Db())
            Assert.True(db.CardQueues.Single(c => c.ID == id).IsPrinted);
    }

    [Fact]
    public void CardQueueOfAnotherLabIsReadFromThatLabsDatabase()
    {
        var other = new NpgsqlConnectionStringBuilder(api.ConnectionString);
        // The second database takes the fixture's name plus a suffix. Execute opens its own
        // connection to the fixture's database for each statement, because CREATE and DROP
        // DATABASE act on a database other than the one they run in.
        var database = other.Database + "_lab2";
        void Execute(string sql)
        {
            using var connection = new NpgsqlConnection(api.ConnectionString);
            connection.Open();
            new NpgsqlCommand(sql, connection).ExecuteNonQuery();
        }
        Execute($"CREATE DATABASE {database}");
        other.Database = database;
        try
        {
            using (var db = new MELMEBEXContext(new DbContextOptionsBuilder<MELMEBEXContext>().UseSqlServer(other.ConnectionString).Options))
            {
                db.Database.EnsureCreated();
                db.CardQueues.Add(new CardQueue { cardCode = "C-2", cardName = "المعمل الثاني", cardMembership = "Gold" });
                db.SaveChanges();
            }
            // Writing the connection string under this lab's key in the shared configuration is
            // what sends CardQueueBLL("LAB-TWO") to the new database, which holds only the one
            // seeded card.
            IXSAVIOHelperUtilities.Configuration["Labs:LAB-TWO:SystemConectionString"] = other.ConnectionString;
            Assert.Equal(["المعمل الثاني"], new CardQueueBLL("LAB-TWO").GetAllCardQueues().Select(c => c.cardName));
        }
        finally
        {
            // FORCE lets PostgreSQL drop the database even while connections to it are still open,
            // and the finally block runs it whether or not the assertion passed.
            Execute($"DROP DATABASE IF EXISTS {database} WITH (FORCE)");
        }
    }

    [Fact]
    public void FileCodeIsLookedUpInTheConfigurationThenStopsAtTheExpiryCheck()
    {
        using (var db = api.Db())
        {
            // The Default row is added only when none exists, so the test can run again on the
            // same database.
            if (!db.QuickCodeFCs.Any(c => c.ConfigurationType == "Default"))
                db.QuickCodeFCs.Add(new QuickCodeFC { ConfigurationType = "Default", Config1 = "YYYY", isActive = true });
            db.SaveChanges();
        }
        var openCode = new OpenCode(ApiFixture.LabId);

        // Each call returns an error-code string rather than throwing, and the test pins which
        // code each input gives: a prefixed code, a date-like code, then openFileByCode on that
        // same code.
        Assert.Equal("FileConfigNullERORRXC800", openCode.GetFilePath("zz2024-1-15"));
        Assert.Equal("DLISNOTCORRECTERRORXC9800", openCode.GetFilePath("2024-1-15"));
        Assert.Equal("FILNOTEXSISTERRORXC0801", openCode.openFileByCode("2024-1-15"));
    }
}
