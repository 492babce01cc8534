/*
 * Checks the charset registry. After a TPlNextStep is constructed, CreateCharset finds it under
 * each alias whatever the case and gives null for an unknown name. Each metaclass's three @new
 * overloads build its ActualType, whose GetMetaClass returns that same metaclass instance.
 */
using csNextStep;
using csShiftJIS;
using SBChSConvBase;
using Xunit;

public class CharsetTests
{
    [Fact]
    public void NextStepIsFoundByEachAlias()
    {
        new TPlNextStep();
        // fCharsets compares names with OrdinalIgnoreCase, so the mixed-case alias matches too.
        foreach (string name in new[] { "nextstep", "X-NeXTSTEP", "next" })
        {
            TPlCharset charset = __Global.CreateCharset(name);
            Assert.IsType<TPlNextStep>(charset);
            Assert.Equal("Western European", charset.GetCategory());
            Assert.Equal("NeXTSTEP", charset.GetDescription());
        }
        Assert.Null(__Global.CreateCharset("x-unknown"));
    }

    [Fact]
    public void MetaClassesCreateTheirOwnType()
    {
        TPlCharset.MetaClass nextStep = TPlNextStep.MetaClass.Instance, shiftJis = TPlShiftJISData.MetaClass.Instance;
        foreach (TPlCharset.MetaClass meta in new[] { nextStep, shiftJis })
        {
            foreach (object charset in new[] { meta.@new(), meta.@new(1), meta.@new(true) })
            {
                Assert.IsType(meta.ActualType, charset);
                Assert.Same(meta, ((TPlCharset)charset).GetMetaClass());
            }
        }
    }
}
