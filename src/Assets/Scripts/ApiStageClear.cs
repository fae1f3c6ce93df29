/*
 * Adds clearReward and unlockReward to the common status of a server response.
 */
using System;

// apiStageClear 응답
[Serializable]
public class ApiStageClear : ApiDefault
{
    public int clearReward;
    public int unlockReward;
}
