/*
 * Tests CBFSFilter while no filter is attached. Rule and default-rule calls work against Module1's
 * cache and tables, calls that carry the licence key fail with the error Module1 records, and
 * calls needing an active filter throw. Rule turns each lookup into a boxed tuple or null, so
 * every assertion compares a whole rule.
 */
using System;
using CBFS_Filter;
using Xunit;

// One class: CBFSFilter keeps its licence key and initialization in static fields.
public class CBFSFilterTests
{
    // The filter or pass-through rule at index as one value, or null past the end.
    private static object Rule(CBFSFilter filter, int index, bool passThrough = false)
    {
        string mask, ea;
        CBFSFltAccessFlags access;
        CBFSFltCallbackFlags callbacks;
        CBFSFltNotifyFlags notify;
        bool found = passThrough ? filter.GetPassThroughRuleEx(index, out mask, out ea, out access, out callbacks, out notify)
                                 : filter.GetFilterRuleEx(index, out mask, out ea, out access, out callbacks, out notify);
        // Assert.Equal compares this boxed tuple through ValueTuple.Equals, which needs identical
        // element types; that is why the expected tuples cast null to string and 0 to
        // CBFSFltAccessFlags.
        return found ? (mask, ea, access, callbacks, notify) : null;
    }

    [Fact]
    public void FilterRulesAreKeptReadAndDeleted()
    {
        using (var filter = new CBFSFilter())
        {
            Assert.True(filter.AddFilterAccessRule(@"C:\Data\*.*", CBFSFltAccessFlags.ReadOnly));
            Assert.True(filter.AddFilterRuleEx(@"C:\Logs\*.log", "USER.TAG", CBFSFltCallbackFlags.ReadCallback, CBFSFltNotifyFlags.WriteNotify));
            // The same mask in another case adds its flags to the rule already there.
            Assert.True(filter.AddFilterAccessRule(@"c:\data\*.*", CBFSFltAccessFlags.DeleteProtect));
            Assert.True(filter.AddPassThroughRule(@"C:\Data\*.tmp", CBFSFltCallbackFlags.NoCallback, CBFSFltNotifyFlags.CreateNotify));

            var logRule = (@"C:\Logs\*.log", "USER.TAG", (CBFSFltAccessFlags)0, CBFSFltCallbackFlags.ReadCallback, CBFSFltNotifyFlags.WriteNotify);
            // The two Data rules merged because masks compare case-insensitively and both EA names
            // are null: the flags were ORed into the first entry, which keeps its index and its
            // original casing.
            Assert.Equal((@"C:\Data\*.*", (string)null, CBFSFltAccessFlags.ReadOnly | CBFSFltAccessFlags.DeleteProtect, CBFSFltCallbackFlags.NoCallback, CBFSFltNotifyFlags.NoNotify), Rule(filter, 0));
            Assert.Equal(logRule, Rule(filter, 1));
            Assert.Null(Rule(filter, 2));
            var tmpRule = (@"C:\Data\*.tmp", (string)null, (CBFSFltAccessFlags)0, CBFSFltCallbackFlags.NoCallback, CBFSFltNotifyFlags.CreateNotify);
            Assert.Equal(tmpRule, Rule(filter, 0, true));
            Assert.Null(Rule(filter, 1, true));

            // Only the ReadOnly bit is cleared; DeleteProtect keeps the rule in the list.
            Assert.True(filter.DeleteFilterRule(@"C:\Data\*.*", CBFSFltAccessFlags.ReadOnly, CBFSFltCallbackFlags.NoCallback, CBFSFltNotifyFlags.NoNotify));
            Assert.Equal((@"C:\Data\*.*", (string)null, CBFSFltAccessFlags.DeleteProtect, CBFSFltCallbackFlags.NoCallback, CBFSFltNotifyFlags.NoNotify), Rule(filter, 0));
            // Clearing DeleteProtect leaves all three flag sets at zero, so the rule is removed
            // and the log rule moves to index 0.
            filter.DeleteFilterRule(@"C:\Data\*.*", CBFSFltAccessFlags.DeleteProtect, CBFSFltCallbackFlags.NoCallback, CBFSFltNotifyFlags.NoNotify);
            Assert.Equal(logRule, Rule(filter, 0));

            // Only list 1 is cleared; the pass-through list is untouched.
            Assert.True(filter.DeleteAllFilterRules());
            Assert.Null(Rule(filter, 0));
            Assert.Equal(tmpRule, Rule(filter, 0, true));
        }
    }

    [Fact]
    public void DefaultRulesArePerProduct()
    {
        using (var filter = new CBFSFilter())
        {
            // Module1 keeps default rules in a static table keyed by product name and shared by
            // every filter, so this test uses a product name of its own.
            Assert.True(filter.AddFilterDefaultRule(@"C:\Secret\*.*", CBFSFltAccessFlags.ReadOnly, "DefaultsProduct"));
            Assert.True(filter.AddFilterDefaultRule(@"C:\Other\*.*", CBFSFltAccessFlags.WriteOnly, "DefaultsProduct"));
            Assert.Equal(2, filter.GetFilterDefaultCount("DefaultsProduct"));
            Assert.Equal(0, filter.GetFilterDefaultCount("AnotherProduct"));
            // A delete needs the mask, compared case-insensitively, and the exact access flag. The
            // lower-case mask removes the ReadOnly rule, repeating the call finds nothing, and the
            // Other mask fails because that rule holds WriteOnly.
            Assert.True(filter.DeleteFilterDefaultRule(@"c:\secret\*.*", CBFSFltAccessFlags.ReadOnly, "DefaultsProduct"));
            Assert.False(filter.DeleteFilterDefaultRule(@"C:\Secret\*.*", CBFSFltAccessFlags.ReadOnly, "DefaultsProduct"));
            Assert.False(filter.DeleteFilterDefaultRule(@"C:\Other\*.*", CBFSFltAccessFlags.ReadOnly, "DefaultsProduct"));
            Assert.Equal(1, filter.GetFilterDefaultCount("DefaultsProduct"));
            Assert.True(filter.DisableDefaultRules("DefaultsProduct"));
            Assert.Equal(0, filter.GetFilterDefaultCount("DefaultsProduct"));
        }
    }

    [Fact]
    public void InitializeThenDriverParameters()
    {
        var error = Assert.Throws<ECBFSFilterError>(() => CBFSFilter.Initialize(""));
        Assert.Equal(87, error.ErrorCode);
        CBFSFilter.Initialize("TestProduct");
        // Module1 only stores these settings, so no attached filter is needed.
        CBFSFilter.Altitude = 360000;
        CBFSFilter.BypassDriverStack = false;
    }

    [Fact]
    public void EveryLicenceKeyIsRefused()
    {
        CBFSFilter.SetRegistrationKey("0123456789ABCDEF");
        using (var filter = new CBFSFilter())
        {
            // mFilterActive is set only after a successful attach, so Active stays false once the
            // key is refused.
            var error = Assert.Throws<ECBFSFilterError>(() => filter.AttachFilter(0));
            Assert.Equal(7055, error.ErrorCode);
            Assert.Equal("Not valid license key", error.Message);
            Assert.False(filter.Active);
            // Both calls also carry the licence key and fail: the rule is refused and the returned
            // handle is invalid.
            Assert.False(filter.AddReparseFileNameRule(@"C:\A\*.*", @"C:\B\*.*", "TestProduct"));
            Assert.True(filter.OpenFile(@"C:\A\file.txt").IsInvalid);
        }
    }

    [Fact]
    public void CallsNeedingAnAttachedFilterRefuse()
    {
        using (var filter = new CBFSFilter())
        {
            Assert.Equal("Filter is not active", Assert.Throws<ECBFSFilterError>(() => filter.DetachFilter()).Message);
            Assert.Equal("Filter is not active", Assert.Throws<ECBFSFilterError>(() => filter.FlushNotificationQueue()).Message);
            Assert.Equal(IntPtr.Zero, filter.GetCreatorToken());
        }
    }

    [Fact]
    public void SettingsAreKeptBeforeAttach()
    {
        using (var filter = new CBFSFilter())
        {
            // Setting one property between the write and the read of another checks that each
            // keeps its own value.
            filter.SerializeCallbacks = true;
            Assert.True(filter.SerializeCallbacks);
            filter.DisableRemoteCaching = true;
            filter.ProcessMountVolumeEvent = CBFSFltMountEvent.mntMountCallback;
            Assert.True(filter.DisableRemoteCaching);
            filter.DisableRemoteCaching = false;
            Assert.Equal(CBFSFltMountEvent.mntMountCallback, filter.ProcessMountVolumeEvent);
            Assert.False(filter.DisableRemoteCaching);
        }
    }

    [Fact]
    public void NtStatusToWin32Error()
    {
        // 0xC0000022 is in the table and gives 5. 0xC0070020 is not, but its high word is 0xC007,
        // so its low word 0x20 is returned. 0x12345 matches neither and gives 317.
        Assert.Equal(5u, CBFSFilter.NtStatusToWin32Error(unchecked((int)0xC0000022)));
        Assert.Equal(0x20u, CBFSFilter.NtStatusToWin32Error(unchecked((int)0xC0070020)));
        Assert.Equal(317u, CBFSFilter.NtStatusToWin32Error(0x12345));
    }
}
