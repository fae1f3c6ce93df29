using System;

// apiUser 응답
[Serializable]
public class ApiUser : ApiDefault
{
    public User user;
}
