using System;
using System.Runtime.Serialization;

namespace CommonHelpers
{
  /// <summary>
  /// Significando, что среда не поддерживает определённый функционал
  /// </summary>
  [Serializable]
  public class HInvalidEnvironmentException : HException
  {
    /// <summary>
    /// Создаёт новый объект <see cref="HInvalidEnvironmentException"/>.
    /// </summary>
    public HInvalidEnvironmentException() : base()
    {
    }

    /// <summary>
    /// Создаёт новый объект <see cref="HInvalidEnvironmentException"/> с сообщением об ошибке.
    /// </summary>
    /// <param name="message">Сообщение об ошибке.</param>
    public HInvalidEnvironmentException(string message) : base(message)
    {
    }

    /// <summary>
    /// Создаёт новый объект <see cref="HInvalidEnvironmentException"/> из <see cref="SerializationInfo"/>.
    /// </summary>
    /// <param name="info"><see cref="SerializationInfo"/>, содержащий сериализованные сведения о регулируемом исключении.</param>
    /// <param name="context">Потоковый контекст, содержащий контекстную сериализованную информацию о регулируемом исключении.</param>
    protected HInvalidEnvironmentException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }
  }
}
