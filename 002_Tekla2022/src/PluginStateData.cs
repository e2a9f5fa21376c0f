using Calbedex.Plugins.Core.Shared.Models;

internal sealed class PluginStateData : Plugin_AbstractData
{
    private PrivacyCodeEnum state;

    public PrivacyCodeEnum GetState()
    {
        return this.state;
    }

    public void SetState(PrivacyCodeEnum value)
    {
        this.state = value;
    }

    public bool IsStateSatisfied()
    {
        return (PrivacyCodeEnum.ClosedModel == this.GetState()) || (PrivacyCodeEnum.SecureModel == this.GetState());
    }
}
