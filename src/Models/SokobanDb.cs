/*
 * Sterling database definition holding a single table of LevelState records keyed by LevelId; App
 * registers it with isolated storage on activation.
 */
using System.Collections.Generic;
using Wintellect.Sterling.Database;

namespace Sokoban7.Models
{
    public class SokobanDb : BaseDatabaseInstance
    {
        public override string Name
        {
            get { return "SokobanDb"; }
        }

        protected override List<ITableDefinition> RegisterTables()
        {
            return new List<ITableDefinition>
                       {
                           CreateTableDefinition<LevelState, int>(l => l.LevelId)
                       };
        }
    }
}
