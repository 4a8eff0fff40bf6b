namespace BRAVANIA
{
    /// <summary>
    /// A task handed to Lua: its id, its state from the server and its table row.
    /// </summary>
    public class TaskInfo
    {
        public ushort ID;
        public TaskShowData Data;
        public TaskTableCfg Cfg;
    }
}
