/*
 * Declares unit finders that report their mode and return matching units.
 */
using System.Collections.Generic;
using GameCore;
using core.script.expression;

namespace core.skill
{
	public interface IUnitFinder
	{
		UnitFinderMode Mode { get; }
		ICollection<CUnit> Find();
	}
}
