using System;

// 서버 응답 공통 형태 : {"status":{"code":200,"message":"..."}}
[Serializable]
public class ApiDefault
{
    public Status status;
}

[Serializable]
public class Status
{
    public int code;
    public string message;
}
