/*
 * Checks that ECBFSProcessError keeps its message and code, and that GetMessageFromErrorCode maps
 * initialization and licence codes to fixed texts.
 */
using CBFS_Process;
using Xunit;

public class ECBFSProcessErrorTests
{
    [Fact]
    public void KeepsMessageAndCode()
    {
        var error = new ECBFSProcessError("Driver not found", 2);
        Assert.Equal("Driver not found", error.Message);
        Assert.Equal("Driver not found", error.ToString());
        Assert.Equal(2, error.ErrorCode);
        Assert.Equal(2, error.DecodeException());
        Assert.Equal(2, error.NativeErrorCode);
    }

    [Fact]
    public void ZeroCodeReadsAsMinusOne()
    {
        var error = new ECBFSProcessError("Failed", 0);
        // With code 0, ErrorCode and DecodeException both read -1, while NativeErrorCode keeps the
        // raw 0 passed in.
        Assert.Equal(-1, error.ErrorCode);
        Assert.Equal(-1, error.DecodeException());
        Assert.Equal(0, error.NativeErrorCode);
    }

    [Fact]
    public void MessagesOfInitializationAndLicenceCodes()
    {
        // Code 21 returns the errNotInitialized constant itself, so the test doesn't restate its
        // text.
        Assert.Equal(ECBFSProcessError.errNotInitialized, ECBFSProcessError.GetMessageFromErrorCode(21));
        Assert.Equal("License key missing some information", ECBFSProcessError.GetMessageFromErrorCode(7002));
        Assert.Equal("License key is used with not proper product", ECBFSProcessError.GetMessageFromErrorCode(7049));
        Assert.Equal("Not valid license key", ECBFSProcessError.GetMessageFromErrorCode(7055));
        Assert.Equal("Your license key is expired", ECBFSProcessError.GetMessageFromErrorCode(7056));
    }
}
