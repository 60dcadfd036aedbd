// Stand-in for the host application's command routing (CalroVex.Utils): a command is the Tag of the menu item, button or widget that sent it.
namespace CalroVex.Utils
{
    public class MenuItemWrapper
    {
        public static readonly string ParameterSeperator = "|";

        public MenuItemWrapper(object sender)
        {
            Tag = sender?.GetType().GetProperty("Tag")?.GetValue(sender) as string;
        }

        /// <summary>Whether the menu item is enabled; a view's TweakMenuItem sets it.</summary>
        public bool Enabled { get; set; }
        public string Tag { get; }

        /// <summary>The command: the Tag up to the separator.</summary>
        public string MenuCmd { get { return Tag == null ? null : Tag.Split(ParameterSeperator[0])[0]; } }

        /// <summary>The parameter after the separator, or null.</summary>
        public string Parameter
        {
            get
            {
                int at = Tag == null ? -1 : Tag.IndexOf(ParameterSeperator);
                return at < 0 ? null : Tag.Substring(at + ParameterSeperator.Length);
            }
        }
    }

    /// <summary>The host's command handler.</summary>
    public interface ICmdConsumer
    {
        bool HandleCmd(MenuItemWrapper item);
    }
}
