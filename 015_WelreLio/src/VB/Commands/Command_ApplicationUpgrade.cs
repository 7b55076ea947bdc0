/*
 * Command for Application.Upgrade that hands execution to Upgrader.Upgrade. While App.IsUpdating
 * is set, its Description is a text produced by the local helper instead of the base description.
 */
using WelreLio.VB.Commands.CommandContext;

namespace WelreLio.VB.Commands;

[Command("Application.Upgrade")]
public class Command_ApplicationUpgrade: Command
{
    public override string Description
    {
        get
        {
            if (App.IsUpdating)
            {
                return Decode("ù®¥¢·³\u0080Å³\u0089qdfu|PB]Wn\u0012>2.\u0002\u000E\u0014+\u001AôûýøÇÚ", "");
            }
            return base.Description;
        }
    }

    protected override void Execute(ICommandContext context)
    {
        Upgrader.Upgrade();
    }
    /// <summary>
    /// XORs character i with (sum of key[0] to key[3] + 7i) mod 255, so the key needs at least four
    /// characters.
    /// </summary>
    static string Decode(string text, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ (c + i * 7) % 255);
        }
        return new string(array);
    }
}
