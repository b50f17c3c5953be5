namespace Common.ValueObjects
{
    public enum TipoRespuestaEncuesta
    {
        /// <summary>
        /// The explicit -1 keeps this value apart from the answer types 0 and 1.
        /// </summary>
        TODAS = -1,

        /// <summary>
        /// Pregunta respondida con un número del 1 al 10
        /// </summary>
        NUMERO_1_10 = 0,

        /// <summary>
        /// Pregunta respondida con si o no
        /// </summary>
        TEXTO_SI_NO = 1
    }
}
