namespace Common.Cache
{
    /// <summary>
    /// Datos del usuario que inicio sesion; el programa los asigna al entrar
    /// </summary>
    public static class UsuarioLoginCache
    {
        public static string username { get; set; }
    }
}
