/*
 * Carries the fields of a brain update request or response, like the create form but with a Mode
 * in place of a Width. The parameterless constructor supplies defaults, with the description
 * produced by Decode. The other constructor copies each argument into its field.
 */
namespace WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx
{
  public class UpdateBrainRequestResponse
  {
    public string Name;
    public _xx_xx_x__x_x_xx_xx_xxx_ Source;
    public bool IsEnabled;
    public float Size;
    public __xx_xxxxxxx___x__x_x__ Mode;
    public _xx_xx_x__x_x_xx_xx_xxx_ Target;
    public string Description;

    public UpdateBrainRequestResponse()
    {
      this.Name = "";
      this.Source = (_xx_xx_x__x_x_xx_xx_xxx_) null;
      this.IsEnabled = false;
      this.Size = 70f;
      // Defaults to this member, so an update built without arguments still names a mode.
      this.Mode = __xx_xxxxxxx___x__x_x__.______xx__xx_x__x_x_xxx;
      this.Target = (_xx_xx_x__x_x_xx_xx_xxx_) null;
      this.Description = Decode("ëÛÛ¯£¢°ÿÎ¸\u009A\u0092wou8LRL@^1`", "");
    }

    public UpdateBrainRequestResponse(
      string name,
      _xx_xx_x__x_x_xx_xx_xxx_ source,
      bool isEnabled,
      float size,
      __xx_xxxxxxx___x__x_x__ mode,
      _xx_xx_x__x_x_xx_xx_xxx_ target,
      string description)
    {
      this.Name = name;
      this.Source = source;
      this.IsEnabled = isEnabled;
      this.Size = size;
      this.Mode = mode;
      this.Target = target;
      this.Description = description;
    }

    private static string Decode(string value, string key)
    {
      // The same XOR scheme as the create form. Because XOR undoes itself, running the output
      // through again with the same key returns the input.
      char seed = (char) (key[0] + key[1] + key[2] + key[3]);
      char[] chars = value.ToCharArray();
      for (int index = 0; index < chars.Length; ++index)
        chars[index] = (char) (chars[index] ^ (seed + index * 7) % 255);
      return new string(chars);
    }
  }
}
