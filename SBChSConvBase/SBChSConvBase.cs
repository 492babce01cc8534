using System;
using System.Collections.Generic;

/* TPlCharset, TPlASCII, TPlTableCharset and the charset registry */
namespace SBChSConvBase
{
/// <summary>
/// Base of every charset. Each class has a metaclass that creates it, so the registry can keep
/// classes and build instances without knowing the concrete type.
/// </summary>
public class TPlCharset
{
  /// <summary>
  /// Comma-separated names the registry files the charset under; none here.
  /// </summary>
  protected internal virtual string GetAliases()
  {
    return string.Empty;
  }

  public virtual string GetCategory()
  {
    return string.Empty;
  }

  public virtual string GetDescription()
  {
    return string.Empty;
  }

  public virtual MetaClass GetMetaClass()
  {
    return MetaClass.fInstance;
  }

  public class MetaClass
  {
    internal static readonly MetaClass fInstance;
    static MetaClass()
    {
      fInstance = new MetaClass();
    }
    public static MetaClass Instance
    {
      get { return fInstance; }
    }

    public virtual Type ActualType
    {
      get { return typeof(TPlCharset); }
    }

    public virtual System.Object @new()
    {
      return new TPlCharset();
    }

    public virtual System.Object @new(int Shift)
    {
      return new TPlCharset(Shift);
    }

    public virtual System.Object @new(bool NoInit)
    {
      return new TPlCharset(NoInit);
    }
    public MetaClass()
    {}

  }

  public TPlCharset()
  {}

  public TPlCharset(int Shift)
  {}

  public TPlCharset(bool NoInit)
  {}

}

/// <summary>
/// Single-byte ASCII charset, the base of charsets that only add registry metadata.
/// </summary>
public class TPlASCII : TPlCharset
{
  public override TPlCharset.MetaClass GetMetaClass()
  {
    return MetaClass.fInstance;
  }

  public new class MetaClass : TPlCharset.MetaClass
  {
    internal static new readonly MetaClass fInstance;
    static MetaClass()
    {
      fInstance = new MetaClass();
    }
    public static new MetaClass Instance
    {
      get { return fInstance; }
    }

    public override Type ActualType
    {
      get { return typeof(TPlASCII); }
    }

    public override System.Object @new()
    {
      return new TPlASCII();
    }

    public override System.Object @new(int Shift)
    {
      return new TPlASCII(Shift);
    }

    public override System.Object @new(bool NoInit)
    {
      return new TPlASCII(NoInit);
    }
    public MetaClass()
    {}

  }

  public TPlASCII()
  {}

  public TPlASCII(int Shift) : base(Shift)
  {}

  public TPlASCII(bool NoInit) : base(NoInit)
  {}

}

/// <summary>
/// Base of the charsets that convert through a code table.
/// </summary>
public class TPlTableCharset : TPlCharset
{
  public override TPlCharset.MetaClass GetMetaClass()
  {
    return MetaClass.fInstance;
  }

  public new class MetaClass : TPlCharset.MetaClass
  {
    internal static new readonly MetaClass fInstance;
    static MetaClass()
    {
      fInstance = new MetaClass();
    }
    public static new MetaClass Instance
    {
      get { return fInstance; }
    }

    public override Type ActualType
    {
      get { return typeof(TPlTableCharset); }
    }

    public override System.Object @new()
    {
      return new TPlTableCharset();
    }

    public override System.Object @new(int Shift)
    {
      return new TPlTableCharset(Shift);
    }

    public override System.Object @new(bool NoInit)
    {
      return new TPlTableCharset(NoInit);
    }
    public MetaClass()
    {}

  }

  public TPlTableCharset()
  {}

  public TPlTableCharset(int Shift) : base(Shift)
  {}

  public TPlTableCharset(bool NoInit) : base(NoInit)
  {}

}

public class __Global
{
  /// <summary>
  /// Registered charset classes by alias; names compare case-insensitively.
  /// </summary>
  private static readonly Dictionary<string, TPlCharset.MetaClass> fCharsets =
    new Dictionary<string, TPlCharset.MetaClass>(StringComparer.OrdinalIgnoreCase);

  /// <summary>
  /// Files the class under each alias of its charset; an uninitialized instance is enough to read
  /// them.
  /// </summary>
  public static void RegisterCharset(TPlCharset.MetaClass CharsetClass)
  {
    TPlCharset Charset = (TPlCharset)CharsetClass.@new(true);
    foreach (string Alias in Charset.GetAliases().Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
      fCharsets[Alias] = CharsetClass;
  }

  /// <summary>
  /// A new charset of the class registered under Name, or null when no class has that name.
  /// </summary>
  public static TPlCharset CreateCharset(string Name)
  {
    TPlCharset.MetaClass CharsetClass;
    if (fCharsets.TryGetValue(Name, out CharsetClass))
      return (TPlCharset)CharsetClass.@new();
    return null;
  }
}
}
