/*
 * Finds the hero chain configuration for a pair of heroes. A lookup keyed by (previous hero ID,
 * next hero ID) is built from HeroChainTable on first use and then kept. GetHeroChainConf returns
 * an entry only when the pair exists and, if the entry names a buff for the next hero, that hero
 * has the buff; otherwise it returns null.
 */
using System.Collections.Generic;
using core.buff;
using core.unit;

namespace GameCore
{
    public class HeroChainProcessor
    {
        private CCore m_pCore;
        private Dictionary<KeyValuePair<uint, uint>, HeroChainConf> m_oMapHeroChainConf = null;

        public HeroChainProcessor( CCore pCore )
        {
            m_pCore = pCore;
        }

        private void _InitMapHeroChainConf()
        {
            if ( m_oMapHeroChainConf != null )
            {
                return;
            }

            // The map is built only once, so table changes after the first lookup are not seen. If
            // two rows share a hero pair, the one enumerated later overwrites the earlier.
            m_oMapHeroChainConf = new Dictionary<KeyValuePair<uint, uint>, HeroChainConf>();
            foreach ( KeyValuePair<ushort, HeroChainConf> kTheConf in m_pCore.TableMgr.HeroChainTable.GetAllHeroChainConf() )
            {
                KeyValuePair<uint, uint> oIndex = new KeyValuePair<uint, uint>( kTheConf.Value.m_dwPreHeroID, kTheConf.Value.m_dwNextHeroID );
                m_oMapHeroChainConf[oIndex] = kTheConf.Value;
            }
        }

        public HeroChainConf GetHeroChainConf( uint preRole, uint nextRole, CUnit pNextHero )
        {
            _InitMapHeroChainConf();

            if ( m_oMapHeroChainConf == null || pNextHero == null )
            {
                return null;
            }

			KeyValuePair<uint, uint> oIndex = new KeyValuePair<uint, uint>( preRole, nextRole );
            if ( !m_oMapHeroChainConf.ContainsKey( oIndex ) )
            {
                return null;
            }

            HeroChainConf pHeroChainConf = m_oMapHeroChainConf[oIndex];
            if ( pHeroChainConf == null )
            {
                return null;
            }

            BuffList pBuffList = pNextHero.GetComponent( EUnitComponentType.BuffList ) as BuffList;
            if ( pBuffList == null )
            {
                return null;
            }

            // A buff ID of 0 skips the buff check, though the BuffList component above is still
            // required. Any other ID is cast to ushort and must be found on the next hero.
            if ( pHeroChainConf.m_dwNextHeroBuff != 0 )
            {
                if ( pBuffList.FindBuffByID( ( ushort )pHeroChainConf.m_dwNextHeroBuff ) == null )
                {
                   return null;
                }
            }

            return pHeroChainConf;
        }
    }
}
