/*
 * Immutable-from-outside version value made of Major, Minor and Build numbers, a Guid and an
 * IsAssigned flag. Stamps come from the two constructors, from Empty, or from the neighbour
 * properties, which step one number. Equality is by IsSameAs.
 */
namespace WelreLio.Client.Versioning;

public struct VersionStamp
{
  public static VersionStamp Empty
  {
    get
    {
      // Empty is all zeros with Guid.Empty and IsAssigned false.
      return default (VersionStamp);
    }
  }

  public VersionStamp ToAssigned()
  {
    // Keeps every field and sets only IsAssigned, so Empty.ToAssigned() gives an assigned 0.0.0
    // stamp.
    return new VersionStamp() { Major = this.Major, Minor = this.Minor, Build = this.Build, Id = this.Id, IsAssigned = true };
  }

  public int Major { get; private set; }

  public int Minor { get; private set; }

  public int Build { get; private set; }

  public System.Guid Id { get; private set; }

  public bool IsAssigned { get; private set; }

  public VersionStamp(int major, int minor, int build)
  {
    this = default (VersionStamp);
    this.Major = major;
    this.Minor = minor;
    this.Build = build;
    this.IsAssigned = true;
  }

  public VersionStamp(System.Guid id)
  {
    this = default (VersionStamp);
    this.Id = id;
    this.Major = 1;
    this.Minor = 1;
    this.Build = 1;
    this.IsAssigned = true;
  }

  public bool IsSameAs(VersionStamp other)
  {
    // IsAssigned takes part, so Empty is not the same as new VersionStamp(0, 0, 0).
    return this.IsAssigned == other.IsAssigned && this.Minor == other.Minor && this.Build == other.Build && this.Major == other.Major && this.Id == other.Id;
  }

  public VersionStamp PreviousBuild
  {
    get
    {
      // Id drops to Guid.Empty, and nothing stops a build of 0 from becoming -1.
      return new VersionStamp(this.Major, this.Minor, this.Build - 1);
    }
  }

  public VersionStamp NextBuild
  {
    get
    {
      return new VersionStamp(this.Major, this.Minor, this.Build + 1);
    }
  }

  public VersionStamp PreviousMinor
  {
    get
    {
      return new VersionStamp(this.Major, this.Minor - 1, this.Build);
    }
  }

  public VersionStamp NextMinor
  {
    get
    {
      return new VersionStamp(this.Major, this.Minor + 1, this.Build);
    }
  }

  public override string ToString()
  {
    // Separators are decoded at each call.
    return this.IsAssigned.ToString() + WelreLio.Client.Versioning.VersionStamp.DecodeString("ÉÝÚÞ", "¿?\u000CÞM\u0016T÷eF/") + this.Major.ToString() + WelreLio.Client.Versioning.VersionStamp.DecodeString("AT", "&ÕL%bÎ\u0007-`\u0015") + this.Minor.ToString() + WelreLio.Client.Versioning.VersionStamp.DecodeString("µ\u0080", "5Zf£µ¡1\\\u0003r\u0007,\u0002") + this.Build.ToString() + WelreLio.Client.Versioning.VersionStamp.DecodeString("ÀÈÎ", "+bßs") + this.Id.ToString();
  }

  private static string DecodeString(string encoded, string key)
  {
    // Key needs at least four chars. The char sum wraps at 65536.
    char seed = (char) ((int) key[0] + (int) key[1] + (int) key[2] + (int) key[3]);
    char[] chars = encoded.ToCharArray();
    for (int i = 0; i < chars.Length; ++i)
      chars[i] = (char) ((int) chars[i] ^ ((int) seed + i * 7) % (int) byte.MaxValue);
    return new string(chars);
  }
}
