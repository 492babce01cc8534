/*
 * Unit tests checking that the SBUtils disposal helpers run their destroy logic at most once,
 * whatever mix of Dispose, Free and DisposeOfMe calls reaches them. Each nested class counts calls
 * to its destroy methods, so the asserts can read how often they ran.
 */
using SBUtils;
using Xunit;

public class SBUtilsTests
{
    private class Disposable : TSBDisposableBase
    {
        public int Destroyed;
        public override void Destroy() { Destroyed++; }
    }

    private class Control : TSBControlBase
    {
        public int Destroyed;
        public override void Destroy() { Destroyed++; }
    }

    /// <summary>
    /// Target implements both destroy paths, so the tests can see which one the helper picks from
    /// its bool argument.
    /// </summary>
    private class Target : IElDisposalTargetEx
    {
        public int Destroyed, DestroyedUnmanaged;
        public void Destroy() { Destroyed++; }
        public void DestroyUnmanaged() { DestroyedUnmanaged++; }
    }

    /// <summary>
    /// PlainTarget has only Destroy, so it checks the helper with the narrower interface.
    /// </summary>
    private class PlainTarget : IElDisposalTarget
    {
        public int Destroyed;
        public void Destroy() { Destroyed++; }
    }

    [Fact]
    public void DisposableBaseDestroysOnce()
    {
        var item = new Disposable();
        // Dispose, then Free, then Dispose again: a count of 1 shows that Free and Dispose share
        // one guard.
        item.Dispose();
        item.Free();
        item.Dispose();
        Assert.Equal(1, item.Destroyed);
    }

    [Fact]
    public void ControlBaseDestroysOnceAndReportsIt()
    {
        var control = new Control();
        Assert.False(control.IsDisposed);
        control.Free();
        control.Dispose();
        Assert.True(control.IsDisposed);
        Assert.Equal(1, control.Destroyed);

        // Free leaves the designer container and tells the Disposed listeners once.
        var container = new System.ComponentModel.Container();
        var held = new Control();
        int disposedEvents = 0;
        held.Disposed += (sender, e) => disposedEvents++;
        container.Add(held);
        held.Free();
        held.Dispose();
        Assert.Empty(container.Components);
        Assert.Equal(1, disposedEvents);
    }

    [Fact]
    public void DisposalHelperActsOnce()
    {
        var target = new Target();
        var helper = new TElDisposalHelper();
        // The first call with true destroys; the two repeats, including the one with false, must
        // leave both counters unchanged.
        helper.DisposeOfMe(target, true);
        helper.DisposeOfMe(target, true);
        helper.DisposeOfMe(target, false);
        Assert.Equal(1, target.Destroyed);
        Assert.Equal(0, target.DestroyedUnmanaged);

        var unmanaged = new Target();
        // A fresh helper called with false picks DestroyUnmanaged instead of Destroy.
        new TElDisposalHelper().DisposeOfMe(unmanaged, false);
        Assert.Equal(0, unmanaged.Destroyed);
        Assert.Equal(1, unmanaged.DestroyedUnmanaged);

        // A non-disposing call on a plain target destroys nothing but still uses up the helper.
        var plain = new PlainTarget();
        helper = new TElDisposalHelper();
        helper.DisposeOfMe(plain, false);
        helper.DisposeOfMe(plain, true);
        Assert.Equal(0, plain.Destroyed);
    }
}
