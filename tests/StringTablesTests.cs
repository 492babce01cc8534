/*
 * Checks that LookupString reads the table its source names, and returns null for an index that
 * table lacks.
 */
using Xunit;

public class StringTablesTests
{
    [Fact]
    public void LookupStringReadsTheTableOfTheSource()
    {
        Assert.Equal("Bates, Bauer", StringTables.LookupString(StringTables.TableSource.Output, 2));
        Assert.Equal("Knox", StringTables.LookupString(StringTables.TableSource.Input, 2));
        // Output lacks entry 500, yet Both finds one.
        Assert.Equal("Cortez", StringTables.LookupString(StringTables.TableSource.Both, 500));
        Assert.Null(StringTables.LookupString(StringTables.TableSource.Output, 500));
        Assert.Null(StringTables.LookupString(StringTables.TableSource.Input, 443));
    }
}
