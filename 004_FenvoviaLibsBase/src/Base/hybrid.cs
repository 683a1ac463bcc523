using System;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Fenvovia.Libs.Base.Hybrid
{
    public class poHybridApplicationArgs
    {
        /// <summary>
        /// Идентификатор устройства.
        /// </summary>
        public string DeviceID { get; set; }

        /// <summary>
        /// Название устройства.
        /// </summary>
        public string DeviceName { get; set; }

        /// <summary>
        /// Тип вызвавшего устройства.
        /// </summary>
        public poHybridDeviceType? DeviceType { get; set; }

        /// <summary>
        /// Тип авторизации приложения.
        /// </summary>
        public int LoginMode { get; set; }

        public poHybridApplicationArgs()
        {
        }
    }

    [Serializable]
    public class poHybridDesktopApplicationArgs
    {
        public string DeviceID { get; set; }
        public string DeviceName { get; set; }
        public poHybridDeviceType? DeviceType { get; set; }
    }

    /// <summary>
    /// Результат проверки версии приложения.
    /// </summary>
    public class poHybridValidateResult
    {
        
        /// <summary>
        /// Версия приложения допустима.
        /// </summary>
        public bool Valid { get; set; }

        /// <summary>
        /// Сообщение о ошибке.
        /// </summary>
        public string Error { get; set; }

        public poHybridValidateResult()
        {
            Valid = true;
        }
    }

    /// <summary>
    /// Переменные данных, которые должен передать сервер приложению для открытии доступа
    /// </summary>
    public class poHybridApplicationInfo
    {
        /// <summary>
        /// Девайсовый идентификатор приложения.
        /// </summary>
        public string Upid { get; set; }

        /// <summary>
        /// Код приложения глобальный, описан в конфигурационном файле приложения.
        /// </summary>
        public string AppID { get; set; }

        /// <summary>
        /// Ревизия приложения.
        /// </summary>
        public int RevisionNumber { get; set; }

        /// <summary>
        /// Название приложения.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Краткое описание прилжоения.
        /// </summary>
        public string ShortDescription { get; set; }

        /// <summary>
        /// Лого приложения.
        /// </summary>
        public byte[] ImageLogo { get; set; }

        /// <summary>
        /// Идентификатор первоначальной страницы.
        /// </summary>
        public string StartupPageID { get; set; }

        /// <summary>
        /// Идентификатор первоначальной страницы.
        /// </summary>
        public string StartupPageUpid { get; set; }

        /// <summary>
        /// Стартовая страница.
        /// </summary>
        public string StartupPageName { get; set; }

        /// <summary>
        /// Эмулятор по умолчанию.
        /// </summary>
        public string DefaultEmulator { get; set; }

        /// <summary>
        /// Статус отладки на устройстве.
        /// </summary>
        public short DebugMode { get; set; }

        public poHybridApplicationInfo()
        {
            DebugMode = 0;
        }

    }

    /// <summary>
    /// Переменные данных, которые должен передать сервер приложению для открытии доступа
    /// </summary>
    [Serializable]
    public class poHybridDesktopApplicationInfo
    {

        /// <summary>
        /// Девайсовый идентификатор приложения.
        /// </summary>
        public string Upid { get; set; }

        /// <summary>
        /// Ревизия приложения.
        /// </summary>
        public int RevisionNumber { get; set; }

        /// <summary>
        /// Код приложения глобальный, описан в конфигурационном файле приложения.
        /// </summary>
        public string AppID { get; set; }

        /// <summary>
        /// Название приложения.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Краткое описание прилжоения.
        /// </summary>
        public string ShortDescription { get; set; }

        /// <summary>
        /// Лого приложения.
        /// </summary>
        public byte[] ImageLogo { get; set; }

        /// <summary>
        /// Идентификатор первоначальной страницы.
        /// </summary>
        public string StartupPageID { get; set; }

        /// <summary>
        /// Идентификатор первоначальной страницы.
        /// </summary>
        public string StartupPageUpid { get; set; }

        /// <summary>
        /// Стартовая страница.
        /// </summary>
        public string StartupPageName { get; set; }

        /// <summary>
        /// Эмулятор по умолчанию.
        /// </summary>
        public string DefaultEmulator { get; set; }

        /// <summary>
        /// Статус отладки на устройстве.
        /// </summary>
        public short DebugMode { get; set; }

        public poHybridDesktopApplicationInfo()
        {
            DebugMode = 0;
        }
    }

    /// <summary>
    /// Шаблон данныхs.
    /// </summary>
    [Serializable]
    public class poHybridControlData
    {
        /// <summary>
        /// Текст HTML.
        /// </summary>
        public string  HtmlText { get; set; }

        /// <summary>
        /// Изображение.
        /// </summary>
        public byte[] Image { get; set; }
    }

    /// <summary>
    /// Данные интерфейска.
    /// </summary>
    [Serializable]
    public class poHybridInterfaceData
    {
        /// <summary>
        /// Текст HTML.
        /// </summary>
        public string HtmlText { get; set; }

        /// <summary>
        /// Изображение.
        /// </summary>
        public byte[] Image { get; set; }

        public poHybridInterfaceData()
        {
            New();
        }

        public void New()
        {
            HtmlText = "\r\n";
        }
    }

    [Serializable]
    public class poHybridClientPagesEnviroment
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Info { get; set; }
        public string Category { get; set; }
        public string Signature { get; set; }
        public poHybridClientPagesEnviEnum Type { get; set; }
    }

    [Serializable]
    public class poHybridClientPagesCategories
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public poHybridClientPagesEnviEnum Type { get; set; }
    }
}
