using selvalin;
using Xunit;

public class StartTests
{
    [Fact]
    public void ProgramStartReachesTheShippedDatabase()
    {
        DBCONN db = Shop.Open();
        Assert.False(db.login);
        Assert.EndsWith("office.mdb", db.mdbpoint);
        Assert.Equal(1, db.GetAdminData().Rows.Count);
    }
}
