/*
 * Adds best and rank to the common status of a server response.
 */
using System;

// apiRank/submit 응답
[Serializable]
public class ApiRank : ApiDefault
{
    public int best;
    public int rank;
}
