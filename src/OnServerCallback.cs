/// <summary>The answer of a server request: whether it succeeded, and what the server sent.</summary>
public delegate void OnServerCallback(bool result, string data);
