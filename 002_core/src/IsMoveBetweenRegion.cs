/*
 * Script condition with no parameters that looks only at the scene, not the AI manager: it passes
 * when the unit is in a scene whose controller is a CRoomSceneController.
 */
using OBBENOR;
using GameCore;



public class IsMoveBetweenRegion : CConditionBase
{
    protected override bool _Check(IAiUnit pAiUnit)
    {
        CUnit pUnit = pAiUnit as CUnit;

        if ( pUnit.Scene == null ) return false;

        // The as-cast gives null for any other controller type, which fails the check.
        CRoomSceneController pRoomSceneController = pUnit.Scene.SceneController as CRoomSceneController;

        if ( pRoomSceneController == null ) return false;

        return true;
    }

    public IsMoveBetweenRegion()
    {

    }

    public override CConditionBase CreateCopy()
    {
        return new IsMoveBetweenRegion();
    }

    public override string GetConditionName()
    {
        return "IsMoveBetweenRegion";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

}
