/*
 * Loads a fighting-grade script through CCore.ReadFile, parses it with a SkillScriptParser and
 * executes it against the Runtime this manager owns. Init stores the file path that Reload reads,
 * so it must come first. Reload can then re-run the file, and it reports failure as false rather
 * than throwing.
 */
using System.Text;
using core.script;
using core.script.statement;
using OBBENOR;

namespace GameCore
{
    public class FightingGradeMgr
    {
        private CCore core;

        private string fightingGradeScriptFile;

        public ScriptParser Parser { get; private set; }
        public Runtime Runtime { get; private set; }

        public FightingGradeMgr( CCore core )
        {
            this.core = core;

            Parser = new global::core.script.SkillScriptParser( core );
            Runtime = new global::core.script.Runtime();
        }

        public bool Init( string fightingGradeScriptFile )
        {
            this.fightingGradeScriptFile = fightingGradeScriptFile;

            return Reload();
        }

        public bool Reload()
        {
            // The parser is reset before every load, but the Runtime is never recreated, so each
            // Reload executes against the same Runtime instance.
            Parser.Reset();

            StringBuilder scriptStrBuilder = new StringBuilder();

            // 策划规则
            string planRule = core.ReadFile( fightingGradeScriptFile );
            // A missing or empty file stops here with false, before anything is parsed or
            // executed.
            if ( planRule == null || planRule == string.Empty )
            {
                return false;
            }
            scriptStrBuilder.AppendLine( planRule );

            // 战斗力脚本
            try
            {
                IStatement statement = Parser.Parse( scriptStrBuilder.ToString() );
                if ( statement != null )
                {
                    statement.Execute( Runtime );
                }
            }
            catch ( System.Exception e )
            {
                // Any exception from parsing or executing is logged with its message and turned
                // into a false result.
                CLogProcessor.Instance().LOG_CRI( "Something wrong in FightingGradeScript: {0}", e.Message );
                return false;
            }

            return true;
        }
    }
}
