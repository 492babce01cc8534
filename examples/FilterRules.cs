/*
 * Adds three rules to an unattached CBFSFilter and prints both rule lists, reading indexes until
 * the getter returns false. It then deletes one rule, prints again, and tries an attach whose
 * licence key Module1 refuses, so the catch prints error 7055.
 */
#:project ../SystemsAndNetworking.csproj
// Keeps filter rules in a CBFSFilter, tries to attach it, and looks up a charset by name.
using System;
using CBFS_Filter;

static void PrintRules(CBFSFilter filter, string title, bool passThrough)
{
  string mask, ea;
  CBFSFltAccessFlags access;
  CBFSFltCallbackFlags callbacks;
  CBFSFltNotifyFlags notify;
  Console.WriteLine(title);
  for (int i = 0; passThrough ? filter.GetPassThroughRuleEx(i, out mask, out ea, out access, out callbacks, out notify)
                              : filter.GetFilterRuleEx(i, out mask, out ea, out access, out callbacks, out notify); i++)
    Console.WriteLine("  {0} ea={1} access={2} callbacks={3} notify={4}", mask, ea ?? "-", access, callbacks, notify);
}

CBFSFilter.Initialize("ExampleProduct");
using (var filter = new CBFSFilter())
{
  filter.AddFilterAccessRule(@"C:\Secret\*.*", CBFSFltAccessFlags.ReadOnly);
  filter.AddFilterRuleEx(@"C:\Logs\*.log", "USER.TAG", CBFSFltCallbackFlags.WriteCallback, CBFSFltNotifyFlags.DeleteNotify);
  filter.AddPassThroughRule(@"C:\Secret\*.tmp", CBFSFltCallbackFlags.NoCallback, CBFSFltNotifyFlags.CreateNotify);
  PrintRules(filter, "Filter rules:", false);
  PrintRules(filter, "Pass-through rules:", true);
  // That rule held only ReadOnly, so clearing it leaves no flags and the cache drops the rule;
  // only the log rule prints after this.
  filter.DeleteFilterRule(@"C:\Secret\*.*", CBFSFltAccessFlags.ReadOnly, CBFSFltCallbackFlags.NoCallback, CBFSFltNotifyFlags.NoNotify);
  PrintRules(filter, @"Filter rules after deleting C:\Secret\*.*:", false);

  CBFSFilter.SetRegistrationKey("EXAMPLE-KEY");
  try
  {
    filter.AttachFilter(0);
  }
  catch (ECBFSFilterError error)
  {
    Console.WriteLine("AttachFilter: {0} (error {1})", error.Message, error.ErrorCode);
  }
}

// CreateCharset returns null for any name not filed by RegisterCharset, so a TPlNextStep is
// constructed first, as the charset test also does.
new csNextStep.TPlNextStep();
SBChSConvBase.TPlCharset charset = SBChSConvBase.__Global.CreateCharset("x-nextstep");
Console.WriteLine("x-nextstep: {0}, {1}", charset.GetDescription(), charset.GetCategory());
