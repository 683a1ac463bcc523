using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Calnenia.API.Digital;
using NativeInterop;
using Exceptions = Calnenia.API.Digital.Exceptions;
using Models = Calnenia.API.Digital.Models;

namespace DigitalInterop
{
  /// <summary>  
  /// Класс управления модулем распознавания документов "Calnenia.Digital" (библиотеки digital-x64.dll, digital-x86.dll).
  /// </summary>
  internal static class NativeDigitalEngine
	{
    static NativeDigitalEngine()
    {
      // Warmup runs before the first native call made by this class.
      Startup.Bootstrapper.Warmup();
      // A failure here is thrown from the type initializer. The runtime wraps it in
      // TypeInitializationException, and every later use of this class throws again without
      // retrying initialization.
      if (!InitializeEngine())
      {
        var message = GetLastErrorMessage();
        throw new Exceptions.DigitalException(message);
      }
    }

    /// <summary>
    /// This string is passed as the key argument of the configuration, recognition and async result
    /// imports.
    /// </summary>
    private static String GetAccessKey()
    {
      return LookupTable.ACggYHpWQ4(0);
    }

    /// <summary>
    /// Получить версию API.
    /// </summary>
    /// <returns>Строка с версией API</returns>
    internal static string GetNativeVersion()
    {
      // path to digital-x86.dll or digital-x64.dll
      var path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + Path.DirectorySeparatorChar;
      // The directory ends with a separator, so the library file name can be appended directly.
      FileVersionInfo versionInfo;

      // IntPtr.Size is 8 only in a 64-bit process. It decides whose file version is read.
      if (IntPtr.Size == 8) // 64bit windows
      {
        versionInfo = FileVersionInfo.GetVersionInfo(path + LookupTable.ACggYHpWQ4(256));
      }
      else // 32bit windows
      {
        versionInfo = FileVersionInfo.GetVersionInfo(path + LookupTable.ACggYHpWQ4(290));
      }

      return versionInfo.FileVersion.ToString();
    }

    #region Import functions from native DLL

    /// <summary>
    /// Инициализировать дополнительную пару "ключ-данные".
    /// </summary>
    /// <param name="path">Путь к каталогу с .dat файлами</param>
    /// <returns>Признак успешно выполненного действия</returns>
    [DllImport("digital-x64.dll", EntryPoint = "initBrainDataWD", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool initBrainDataWD64(
      IntPtr path);
    /// <summary>
    /// Each native function is imported twice, once per library, because a DllImport library name
    /// is fixed at compile time. The wrappers choose by IntPtr.Size. A library is loaded only when
    /// one of its imports is first called, so a 32-bit process never loads digital-x64.dll. A bool
    /// return is marshaled by default as a 4-byte BOOL.
    /// </summary>
    [DllImport("digital-x86.dll", EntryPoint = "initBrainDataWD", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool initBrainDataWD32(
      IntPtr path);

    /// <summary>
    /// Инициализировать дополнительную пару "ключ-данные".
    /// </summary>
    /// <returns>Признак успешно выполненного действия</returns>
    [MethodImpl(MethodImplOptions.Synchronized)]
    internal static bool InitializeEngine()
    {
      // path to digital-x86.dll or digital-x64.dll
      var path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + Path.DirectorySeparatorChar;
      // The directory is passed with a trailing separator as a UTF-8 HGlobal string, released in
      // the finally block.
      var pPath = NativeStringMarshal.StringToHGlobal((path), Encoding.UTF8);
      try
      {
        // The native result is returned as is. The static constructor turns false into an
        // exception.
        if (IntPtr.Size == 8) // 64bit windows
          return initBrainDataWD64(pPath);
        return initBrainDataWD32(pPath); // 32bit windows
      }
      finally
      {
        if (pPath != IntPtr.Zero)
          Marshal.FreeHGlobal(pPath);
      }
    }

    /// <summary>
    /// Очистить дополнительную пару "ключ-данные".
    /// </summary>
    /// <returns>Признак успешно выполненного действия</returns>
    [DllImport("digital-x64.dll", EntryPoint = "clearBrainData", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool clearBrainData64();
    [DllImport("digital-x86.dll", EntryPoint = "clearBrainData", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool clearBrainData32();

    /// <summary>
    /// Вернуть полный код последней ошибки.
    /// </summary>
    /// <returns>Указатель на массив символов (null terminated)</returns>
    [DllImport("digital-x64.dll", EntryPoint = "getLastError", CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr getLastError64();
    [DllImport("digital-x86.dll", EntryPoint = "getLastError", CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr getLastError32();

    /// <summary>
    /// Вернуть код последней ошибки.
    /// </summary>
    /// <returns>Целочисленное значение кода ошибки</returns>
    [DllImport("digital-x64.dll", EntryPoint = "getLastErrorCode", CallingConvention = CallingConvention.Cdecl)]
    private static extern int getLastErrorCode64();
    [DllImport("digital-x86.dll", EntryPoint = "getLastErrorCode", CallingConvention = CallingConvention.Cdecl)]
    private static extern int getLastErrorCode32();

    /// <summary>
    /// Deletes strings, allocated by recognition functions.
    /// </summary>
    /// <param name="s">Pointer to array</param>
    [DllImport("digital-x64.dll", EntryPoint = "deleteText", CallingConvention = CallingConvention.Cdecl)]
    private static extern void deleteText64(IntPtr s);
    [DllImport("digital-x86.dll", EntryPoint = "deleteText", CallingConvention = CallingConvention.Cdecl)]
    private static extern void deleteText32(IntPtr s);

    /// <summary>
    /// Deletes string array, allocated by recognition functions.
    /// </summary>
    /// <param name="ppText">Pointer to string array</param>
    /// <param name="nCount">Count of items</param>
    [DllImport("digital-x64.dll", EntryPoint = "deleteTextArray", CallingConvention = CallingConvention.Cdecl)]
    private static extern void deleteTextArray64(IntPtr ppText, Int32 nCount);
    [DllImport("digital-x86.dll", EntryPoint = "deleteTextArray", CallingConvention = CallingConvention.Cdecl)]
    private static extern void deleteTextArray32(IntPtr ppText, Int32 nCount);

    /// <summary>
    /// Deletes array, allocated by image processing functions.
    /// </summary>
    /// <param name="ppText">Pointer to array</param>
    [DllImport("digital-x64.dll", EntryPoint = "deleteLeptByteArray", CallingConvention = CallingConvention.Cdecl)]
    private static extern void deleteLeptByteArray64(IntPtr ppText);
    [DllImport("digital-x86.dll", EntryPoint = "deleteLeptByteArray", CallingConvention = CallingConvention.Cdecl)]
    private static extern void deleteLeptByteArray32(IntPtr ppText);

    /// <summary>
    /// Deletes scanners array, allocated by getScanners.
    /// </summary>
    /// <param name="ppText">Pointer to array</param>
    /// <param name="iCount">Count of items</param>
    [DllImport("digital-x64.dll", EntryPoint = "deleteScannersArray", CallingConvention = CallingConvention.Cdecl)]
    private static extern void deleteScannersArray64(IntPtr ppText, Int32 iCount);
    [DllImport("digital-x86.dll", EntryPoint = "deleteScannersArray", CallingConvention = CallingConvention.Cdecl)]
    private static extern void deleteScannersArray32(IntPtr ppText, Int32 iCount);

    /// <summary>
    /// Прочитать строку с текстом конфигурации.
    /// </summary>
    /// <param name="code">Код страны</param>
    /// <returns>Признак успешно выполненного действия</returns>
    [DllImport("digital-x64.dll", EntryPoint = "retrieveConfiguration", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool retrieveConfiguration64(
      [MarshalAs(UnmanagedType.LPStr)] string name,
      Int32 code,
      out IntPtr output);
    [DllImport("digital-x86.dll", EntryPoint = "retrieveConfiguration", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool retrieveConfiguration32(
      [MarshalAs(UnmanagedType.LPStr)] string name,
      Int32 code,
      out IntPtr output);

    /// <summary>
    /// Прочитать строку с текстом конфигурации из файла.
    /// </summary>
    /// <param name="path">Имя файла</param>
    /// <returns>Признак успешно выполненного действия</returns>
    [DllImport("digital-x64.dll", EntryPoint = "retrieveConfigurationFile", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool retrieveConfigurationFile64(
      [MarshalAs(UnmanagedType.LPStr)] string name,
      IntPtr path,
      out IntPtr output);
    [DllImport("digital-x86.dll", EntryPoint = "retrieveConfigurationFile", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool retrieveConfigurationFile32(
      [MarshalAs(UnmanagedType.LPStr)] string name,
      IntPtr path,
      out IntPtr output);

    /// <summary>
    /// Записать строку с текстом конфигурации в файл.
    /// </summary>
    /// <param name="text">Строка с конфигурацией</param>
    /// <param name="path">Путь к файлу</param>
    [DllImport("digital-x64.dll", EntryPoint = "saveConfigurationToFile", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool saveConfigurationToFile64(
      IntPtr text,
      IntPtr path);
    [DllImport("digital-x86.dll", EntryPoint = "saveConfigurationToFile", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool saveConfigurationToFile32(
      IntPtr text,
      IntPtr path);

    /// <summary>
    /// Распознать изображение invoice.
    /// </summary>
    /// <param name="path">Полный путь к бинарному изображению</param>
    /// <param name="code">Код ограничения типа документа</param>
    /// <returns>Признак успешно выполненного действия</returns>
    [DllImport("digital-x64.dll", EntryPoint = "recognizeInvoiceImage", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool recognizeInvoiceImage64(
      IntPtr task,
      [MarshalAs(UnmanagedType.LPStr)] string key,
      IntPtr path,
      Int32 code,
      IntPtr configuration,
      out IntPtr result);
    [DllImport("digital-x86.dll", EntryPoint = "recognizeInvoiceImage", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool recognizeInvoiceImage32(
      IntPtr task,
      [MarshalAs(UnmanagedType.LPStr)] string key,
      IntPtr path,
      Int32 code,
      IntPtr configuration,
      out IntPtr result);

    /// <summary>
    /// Распознать string buffer invoice.
    /// </summary>
    /// <param name="text">Аraay of string buffers</param>
    /// <param name="count">Count of items</param>
    /// <param name="code">Код ограничения типа документа</param>
    /// <returns>Признак успешно выполненного действия</returns>
    [DllImport("digital-x64.dll", EntryPoint = "recognizeInvoiceText", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool recognizeInvoiceText64(
      IntPtr task,
      [MarshalAs(UnmanagedType.LPStr)] string key,
      IntPtr[] text,
      Int32 count,
      Int32 code,
      IntPtr configuration,
      out IntPtr result);
    [DllImport("digital-x86.dll", EntryPoint = "recognizeInvoiceText", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool recognizeInvoiceText32(
      IntPtr task,
      [MarshalAs(UnmanagedType.LPStr)] string key,
      IntPtr[] text,
      Int32 count,
      Int32 code,
      IntPtr configuration,
      out IntPtr result);

    /// <summary>
    /// Определить тип содержимого графического файла.
    /// </summary>
    /// <param name="path">Путь к файлу</param>
    /// <param name="type">Возвращаемый тип содержимого</param>
    /// <returns>Признак успешно выполненного действия</returns>
    [DllImport("digital-x64.dll", EntryPoint = "getMediaType", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool getMediaType64(
      IntPtr path,
      out Int32 type);
    [DllImport("digital-x86.dll", EntryPoint = "getMediaType", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool getMediaType32(
      IntPtr path,
      out Int32 type);

    /// <summary>
    /// Определить количество страниц в графическом файле.
    /// </summary>
    /// <param name="path">Путь к файлу</param>
    /// <param name="pages">Возвращаемое количество страниц</param>
    /// <returns>Признак успешно выполненного действия</returns>
    [DllImport("digital-x64.dll", EntryPoint = "getPageCount", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool getPageCount64(
      IntPtr path,
      out Int32 pages);
    [DllImport("digital-x86.dll", EntryPoint = "getPageCount", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool getPageCount32(
      IntPtr path,
      out Int32 pages);

    /// <summary>
    /// Создать уменьшенную копию графического файла.
    /// </summary>
    /// <param name="path">Путь к файлу</param>
    /// <param name="thumbnail">Возвращаемая копия res</param>
    /// <param name="size">Возвращаемый размер копии res</param>
    /// <returns>Признак успешно выполненного действия</returns>
    [DllImport("digital-x64.dll", EntryPoint = "createThumbnail", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool createThumbnail64(
      IntPtr path,
      out IntPtr thumbnail,
      out Int32 size,
      Int32 resolution,
      Int32 page);
    [DllImport("digital-x86.dll", EntryPoint = "createThumbnail", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool createThumbnail32(
      IntPtr path,
      out IntPtr thumbnail,
      out Int32 size,
      Int32 resolution,
      Int32 page);

    /// <summary>
    /// Уменьшить размер графического файла.
    /// </summary>
    /// <param name="path">Путь к файлу</param>
    /// <param name="buffer">Возвращаемая копия res</param>
    /// <param name="size">Возвращаемый размер копии res</param>
    /// <returns>Признак успешно выполненного действия</returns>
    [DllImport("digital-x64.dll", EntryPoint = "shrinkImage", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool shrinkImage64(
      IntPtr path,
      out IntPtr buffer,
      out Int32 size);
    [DllImport("digital-x86.dll", EntryPoint = "shrinkImage", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool shrinkImage32(
      IntPtr path,
      out IntPtr buffer,
      out Int32 size);

    /// <summary>
    /// Вернуть список сканеров.
    /// </summary>
    /// <param name="result">Возвращаемое значение списка сканеров</param>
    /// <param name="count">Возвращаемое значение количества элементов списка</param>
    /// <returns>Признак успешно выполненного действия</returns>
    [DllImport("digital-x64.dll", EntryPoint = "getScanners", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool getScanners64(
      out IntPtr result,
      out Int32 count);
    [DllImport("digital-x86.dll", EntryPoint = "getScanners", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool getScanners32(
      out IntPtr result,
      out Int32 count);

    /// <summary>
    /// Сканирует документ
    /// </summary>
    /// <param name="device">Идентификатор сканера</param>
    /// <param name="path">Путь, сохранения отсканированного файла или NULL</param>
    /// <param name="output">Конвертировать в pdf</param>
    /// <param name="offline">На принтерах с АПД, сканировать документы из входного лотка</param>
    /// <param name="callback">Указатель на callback-функцию, вызывается после сканирования каждой страницы</param>
    /// <param name="abort">Указатель на функцию, вызывается перед сканированием каждой страницы</param>
    /// <param name="result">Массив путей успешно отсканированных изображений</param>
    /// <param name="count">Количество путей в массиве result</param>
    /// <returns>Признак успешно выполненного действия</returns>
    [DllImport("digital-x64.dll", EntryPoint = "scanImages", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool scanImages64(
      IntPtr device,
      IntPtr path,
      bool output,
      bool offline,
      IntPtr callback,
      IntPtr abort,
      out IntPtr result,
      out Int32 count);
    [DllImport("digital-x86.dll", EntryPoint = "scanImages", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool scanImages32(
      IntPtr device,
      IntPtr path,
      bool output,
      bool offline,
      IntPtr callback,
      IntPtr abort,
      out IntPtr result,
      out Int32 count);

    /// <summary>
    /// Асинхр. распознать изображение invoice.
    /// </summary>
    /// <param name="path">Полный путь к бинарному изображению</param>
    /// <param name="code">Код ограничения типа документа</param>
    [DllImport("digital-x64.dll", EntryPoint = "recognizeInvoiceImageAsync", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool recognizeInvoiceImageAsync64(
      IntPtr task,
      IntPtr path,
      Int32 code,
      IntPtr configuration,
      out IntPtr key);
    [DllImport("digital-x86.dll", EntryPoint = "recognizeInvoiceImageAsync", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool recognizeInvoiceImageAsync32(
      IntPtr task,
      IntPtr path,
      Int32 code,
      IntPtr configuration,
      out IntPtr key);

    /// <summary>
    /// Проверить, выполняется ли настоящий момент асинхр. распознавание.
    /// </summary>
    /// <param name="tasks">Количество выполняемых заданий</param>
    [DllImport("digital-x64.dll", EntryPoint = "recognizeInvoiceImageAsyncRunning", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool recognizeInvoiceImageAsyncRunning64(
      IntPtr task,
      out Int32 tasks);
    [DllImport("digital-x86.dll", EntryPoint = "recognizeInvoiceImageAsyncRunning", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool recognizeInvoiceImageAsyncRunning32(
      IntPtr task,
      out Int32 tasks);

    /// <summary>
    /// Вернуть результат асинхр. распознавания (для выполненных и для выполняемых заданий).
    /// Если для заданного ключа нет результата, возвращается ошибка.
    /// </summary>
    [DllImport("digital-x64.dll", EntryPoint = "recognizeInvoiceImageAsyncResult", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool recognizeInvoiceImageAsyncResult64(
      [MarshalAs(UnmanagedType.LPStr)] string key,
      IntPtr value,
      out IntPtr result);
    [DllImport("digital-x86.dll", EntryPoint = "recognizeInvoiceImageAsyncResult", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool recognizeInvoiceImageAsyncResult32(
      [MarshalAs(UnmanagedType.LPStr)] string key,
      IntPtr value,
      out IntPtr result);

    /// <summary>
    /// Отменить выполняемое асинхр. распознавание (все задания). Если выполняемых заданий нет, функция завершается успешно.
    /// Если результаты заданий ещё не получены, вернётся ошибка.
    /// </summary>
    [DllImport("digital-x64.dll", EntryPoint = "recognizeInvoiceImageAsyncCancel", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool recognizeInvoiceImageAsyncCancel64(
      IntPtr task);
    [DllImport("digital-x86.dll", EntryPoint = "recognizeInvoiceImageAsyncCancel", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool recognizeInvoiceImageAsyncCancel32(
      IntPtr task);

    /// <summary>
    /// Очистить результаты выполненных заданий асинхр. распознавания (отменяет выполняемые задания).
    /// </summary>
    [DllImport("digital-x64.dll", EntryPoint = "recognizeInvoiceImageAsyncClear", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool recognizeInvoiceImageAsyncClear64(
      IntPtr task);
    [DllImport("digital-x86.dll", EntryPoint = "recognizeInvoiceImageAsyncClear", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool recognizeInvoiceImageAsyncClear32(
      IntPtr task);

    #endregion

    #region Delegates

    /// <summary>
    /// The file name arrives as a raw native pointer, not a managed string.
    /// </summary>
    internal delegate void ScanPageCallback(IntPtr fname, Int32 page);

    /// <summary>
    /// ScanDocuments passes this type as the abort function, which the library calls before each
    /// page.
    /// </summary>
    internal delegate void ScanCompletedCallback();

    #endregion

    #region Helper methods

    /// <summary>
    /// Обёртка метода, управляющего параметрами библиотеки.
    /// </summary>
    /// <param name="input">Строка с XML конфигурацией</param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    internal static void SaveConfigurationFile(string path, string input)
    {
      IntPtr pPath = IntPtr.Zero, pConf = IntPtr.Zero;
      try
      {
        // Both strings are released in the finally block, including when the save fails.
        pPath = NativeStringMarshal.StringToHGlobal((path), Encoding.UTF8);
        pConf = NativeStringMarshal.StringToHGlobal((input), Encoding.UTF8);
        // The native call takes the configuration text first and the path second, the reverse of
        // this method's parameter order.
        if ((IntPtr.Size == 8) ? saveConfigurationToFile64(pConf, pPath) : saveConfigurationToFile32(pConf, pPath)) // 64-32 bit
          return;

        // Every wrapper in this class is Synchronized on the same type lock. So no other wrapper
        // can run between a failing native call and the read of its error text, and the text read
        // belongs to the call that just failed.
        var message = GetLastErrorMessage();
        throw new Exceptions.DigitalException(message);
      }
      finally
      {
        if (pPath != IntPtr.Zero)
          Marshal.FreeHGlobal(pPath);
        if (pConf != IntPtr.Zero)
          Marshal.FreeHGlobal(pConf);
      }
    }

    /// <summary>
    /// Обёртка метода, возвращающего значения параметров библиотеки из файла.
    /// </summary>
    /// <param name="path">Путь к файлу конфигурации</param>
    /// <returns>Строка с XML конфигурацией</returns>
    [MethodImpl(MethodImplOptions.Synchronized)]
    internal static string ReadConfigurationFile(string path)
    {
      IntPtr pPath = IntPtr.Zero, pResult = IntPtr.Zero;
      try
      {
        pPath = NativeStringMarshal.StringToHGlobal((path), Encoding.UTF8);
        // The access key is read again on every call rather than cached.
        if ((IntPtr.Size == 8) ? retrieveConfigurationFile64(GetAccessKey(), pPath, out pResult) : retrieveConfigurationFile32(GetAccessKey(), pPath, out pResult)) // 64-32 bit
        {
          // A successful call with a null result is turned into its own exception, with the path
          // appended.
          if (pResult != IntPtr.Zero) // Check returned value
            return NativeStringMarshal.PtrToStringWithEncoding(pResult, Encoding.UTF8);
          // Error
          throw new Exceptions.DigitalException(LookupTable.ACggYHpWQ4(498) + path);
        }
        // Error
        var message = GetLastErrorMessage();
        throw new Exceptions.DigitalException(message);
      }
      finally
      {
        if (pPath != IntPtr.Zero)
          Marshal.FreeHGlobal(pPath);
        // The result buffer is owned by the library, so it goes back through FreeText, not
        // Marshal.FreeHGlobal. The managed string has already been copied before the finally block
        // runs, so freeing here is safe for the return value.
        if (pResult != IntPtr.Zero)
          FreeText(pResult);
      }
    }

    /// <summary>
    /// Обёртка метода, возвращающего конфигурацию библиотеки.
    /// </summary>
    /// <param name="code">Код страны</param>
    /// <returns>Строка с XML конфигурацией</returns>
    [MethodImpl(MethodImplOptions.Synchronized)]
    internal static string ReadConfiguration(eProcessCountryCode code)
    {
      IntPtr pResult = IntPtr.Zero;
      try
      {
        // The code is narrowed to Int16 and then widened to the Int32 parameter, so only its low
        // 16 bits reach the library. For example, 65537 arrives as 1.
        if (!((IntPtr.Size == 8) ? retrieveConfiguration64(GetAccessKey(), (Int16)code, out pResult) : retrieveConfiguration32(GetAccessKey(), (Int16)code, out pResult))) // 64-32 bit
        {
          var message = GetLastErrorMessage();
          throw new Exceptions.DigitalException(message);
        }
        // Success with a null result is reported separately, with the code appended.
        if (pResult == IntPtr.Zero)
          throw new Exceptions.DigitalException(LookupTable.ACggYHpWQ4(398) + code);
        return NativeStringMarshal.PtrToStringWithEncoding(pResult, Encoding.UTF8);
      }
      finally
      {
        // The configuration text is owned by the library and is released after it has been copied.
        if (pResult != IntPtr.Zero)
          FreeText(pResult);
      }
    }

    /// <summary>
    /// Обёртка метода, распознающего файл.
    /// </summary>
    /// <param name="task">Ключ задания</param>
    /// <param name="path">Путь к файлу</param>
    /// <param name="type">Тип документа</param>
    /// <param name="output">Текст конфигурации</param>
    /// <returns>Текст результата распознавания</returns>
    [MethodImpl(MethodImplOptions.Synchronized)]
    internal static string RecognizeImageFile(string task, string path, eProcessCountryCode type, string output = null)
    {
      IntPtr pTask = IntPtr.Zero, pPath = IntPtr.Zero, pConf = IntPtr.Zero, pResult = IntPtr.Zero;
      try
      {
        pTask = NativeStringMarshal.StringToHGlobal((task), Encoding.UTF8);
        pPath = NativeStringMarshal.StringToHGlobal((path), Encoding.UTF8);
        // A null or empty configuration leaves pConf at IntPtr.Zero, and the library receives a
        // null pointer for it.
        if (!string.IsNullOrEmpty(output))
          pConf = NativeStringMarshal.StringToHGlobal((output), Encoding.UTF8);
        // The access key is marshaled as LPStr, in the system ANSI code page. Task, path and
        // configuration are converted to UTF-8 by hand.
        if ((IntPtr.Size == 8) ? recognizeInvoiceImage64(pTask, GetAccessKey(), pPath, (Int16)type, pConf, out pResult) : recognizeInvoiceImage32(pTask, GetAccessKey(), pPath, (Int16)type, pConf, out pResult)) // 64-32 bit
        {
          // A successful call that returns no result is reported separately, with the path
          // appended to the message.
          if (pResult == IntPtr.Zero) // Check returned value
            throw new Exceptions.DigitalException(LookupTable.ACggYHpWQ4(584) + path);
          return NativeStringMarshal.PtrToStringWithEncoding(pResult, Encoding.UTF8);
        }
        // Error
        var message = GetLastErrorMessage();
        throw new Exceptions.DigitalException(message);
      }
      finally
      {
        if (pTask != IntPtr.Zero)
          Marshal.FreeHGlobal(pTask);
        if (pPath != IntPtr.Zero)
          Marshal.FreeHGlobal(pPath);
        if (pConf != IntPtr.Zero)
          Marshal.FreeHGlobal(pConf);
        if (pResult != IntPtr.Zero)
          FreeText(pResult);
      }
    }

    /// <summary>
    /// Обёртка метода, распознающего текст.
    /// </summary>
    /// <param name="task">Ключ задания</param>
    /// <param name="text">Text буфер</param>
    /// <param name="type">Тип документа</param>
    /// <param name="output">Текст конфигурации</param>
    /// <returns>Текст результата распознавания</returns>
    [MethodImpl(MethodImplOptions.Synchronized)]
    internal static string RecognizeImageBatch(string task, string[] text, eProcessCountryCode type, string output = null)
    {
      IntPtr pTask = IntPtr.Zero, pConf = IntPtr.Zero, pResult = IntPtr.Zero;
      // The pointer array has one slot per input string. A null text array throws here, before
      // anything native is allocated.
      IntPtr[] pText = new IntPtr[text.Length];
      // Every slot starts at IntPtr.Zero. If a conversion throws partway through, the cleanup loop
      // frees only the slots already filled.
      for (int i = 0; i < text.Length; i++)
        pText[i] = IntPtr.Zero;
      try
      {
        pTask = NativeStringMarshal.StringToHGlobal((task), Encoding.UTF8);
        // Each element is converted to UTF-8 separately.
        for (int i = 0; i < text.Length; i++)
          pText[i] = NativeStringMarshal.StringToHGlobal((text[i]), Encoding.UTF8);
        if (!string.IsNullOrEmpty(output))
          pConf = NativeStringMarshal.StringToHGlobal((output), Encoding.UTF8);
        // The array is passed as a block of UTF-8 string pointers, and text.Length is its element
        // count.
        if ((IntPtr.Size == 8) ? recognizeInvoiceText64(pTask, GetAccessKey(), pText, text.Length, (Int16)type, pConf, out pResult) : recognizeInvoiceText32(pTask, GetAccessKey(), pText, text.Length, (Int16)type, pConf, out pResult)) // 64-32 bit
        {
          // This message is built from the first input string.
          if (pResult == IntPtr.Zero) // Check returned value
            throw new Exceptions.DigitalException(LookupTable.ACggYHpWQ4(642) + text[0]);
          return NativeStringMarshal.PtrToStringWithEncoding(pResult, Encoding.UTF8);
        }
        // Error
        var message = GetLastErrorMessage();
        throw new Exceptions.DigitalException(message);
      }
      finally
      {
        if (pTask != IntPtr.Zero)
          Marshal.FreeHGlobal(pTask);
        // Each converted string was allocated with HGlobal, so each is released with FreeHGlobal.
        // The pointer array itself is managed.
        for (int i = 0; i < text.Length; i++)
          if (pText[i] != IntPtr.Zero)
            Marshal.FreeHGlobal(pText[i]);
        if (pConf != IntPtr.Zero)
          Marshal.FreeHGlobal(pConf);
        if (pResult != IntPtr.Zero)
          FreeText(pResult);
      }
    }

    /// <summary>
    /// Обёртка метода, возвращающего миниатюру файла.
    /// </summary>
    /// <param name="path">Путь к файлу</param>
    /// <param name="resolution">Разрешение миниатюры</param>
    /// <param name="page">Номер страницы документа</param>
    /// <returns>Массив байт</returns>
    [MethodImpl(MethodImplOptions.Synchronized)]
    internal static byte[] CreateThumbnailBytes(string path, Int32 resolution, Int32 page)
    {
      IntPtr pThumbnail = IntPtr.Zero, pPath = IntPtr.Zero;
      try
      {
        pPath = NativeStringMarshal.StringToHGlobal((path), Encoding.UTF8);
        // The out variable size is declared in the first branch but is definitely assigned in
        // either branch. It is the byte length of the returned buffer.
        if ((IntPtr.Size == 8) ? createThumbnail64(pPath, out pThumbnail, out int size, resolution, page) : createThumbnail32(pPath, out pThumbnail, out size, resolution, page)) // 64-32 bit
        {
          if (pThumbnail == IntPtr.Zero) // Check returned value
            throw new Exceptions.DigitalException(LookupTable.ACggYHpWQ4(734) + path);
          // Exactly size bytes are copied into a managed array, so the native buffer can be freed
          // afterwards.
          return NativeStringMarshal.CopyToByteArray((pThumbnail), (size));
        }
        // Error
        var message = GetLastErrorMessage();
        throw new Exceptions.DigitalException(message);
      }
      finally
      {
        if (pPath != IntPtr.Zero)
          Marshal.FreeHGlobal(pPath);
        // Buffers from the image functions are returned through FreeLeptByteArray. Text results go
        // through FreeText instead.
        if (pThumbnail != IntPtr.Zero)
          FreeLeptByteArray(pThumbnail);
      }
    }

    /// <summary>
    /// Обёртка метода, возвращающего изображение файла с уменьшенным размером.
    /// </summary>
    /// <param name="path">Путь к файлу</param>
    /// <returns>Массив байт</returns>
    [MethodImpl(MethodImplOptions.Synchronized)]
    internal static byte[] ShrinkImageBytes(string path)
    {
      IntPtr pThumbnail = IntPtr.Zero, pPath = IntPtr.Zero;
      try
      {
        pPath = NativeStringMarshal.StringToHGlobal((path), Encoding.UTF8);
        if ((IntPtr.Size == 8) ? shrinkImage64(pPath, out pThumbnail, out int size) : shrinkImage32(pPath, out pThumbnail, out size)) // 64-32 bit
        {
          if (pThumbnail == IntPtr.Zero) // Check returned value
            throw new Exceptions.DigitalException(LookupTable.ACggYHpWQ4(814) + path);
          return NativeStringMarshal.CopyToByteArray((pThumbnail), (size));
        }
        // Error
        var message = GetLastErrorMessage();
        throw new Exceptions.DigitalException(message);
      }
      finally
      {
        if (pPath != IntPtr.Zero)
          Marshal.FreeHGlobal(pPath);
        // The shrunk image buffer is owned by the library. It is released here after its bytes
        // have been copied.
        if (pThumbnail != IntPtr.Zero)
          FreeLeptByteArray(pThumbnail);
      }
    }

    /// <summary>
    /// Обёртка метода, возвращающего массив информации о сканерах.
    /// </summary>
    /// <returns>Массив информации структуры о сканерах</returns>
    [MethodImpl(MethodImplOptions.Synchronized)]
    internal static List<Models.ScannerDeviceItem> ListScanners()
    {
      IntPtr ptr = IntPtr.Zero;
      Int32 iCount = 0;
      try
      {
        if (!((IntPtr.Size == 8) ? getScanners64(out ptr, out iCount) : getScanners32(out ptr, out iCount))) // 64-32 bit
        {
          var message = GetLastErrorMessage();
          throw new Exceptions.DigitalException(message);
        }

        // create list to store result
        List<Models.ScannerDeviceItem> result = new List<Models.ScannerDeviceItem>();

        // marshal data and free memory
        for (int i = 0; i < iCount; i++)
        {
          // Items sit back to back, so item i starts i * SizeOf bytes past ptr. With a 40-byte
          // structure, item 2 starts at ptr + 80. This assumes the managed layout of
          // ScannerDeviceItem has the same size as one native element. ToInt64 keeps the sum
          // correct in both 32- and 64-bit processes.
          IntPtr ptrItem = new IntPtr(ptr.ToInt64() + i * Marshal.SizeOf(typeof(Models.ScannerDeviceItem)));
          result.Add(Marshal.PtrToStructure<Models.ScannerDeviceItem>(ptrItem));
        }

        // A count of zero gives an empty list rather than an error.
        return result;
      }
      finally
      {
        // The array is released with the count the library reported, even if the loop above threw
        // partway.
        if (ptr != IntPtr.Zero)
          FreeScannersArray(ptr, iCount);
      }
    }

    /// <summary>
    /// Обёртка метода, сканирующего документ.
    /// </summary>
    /// <param name="device">Код устройства</param>
    /// <param name="path">Путь, сохранения отсканированного файла</param>
    /// <param name="output">Конвертировать в pdf</param>
    /// <param name="offline">На принтерах с АПД, сканировать документы из входного лотка</param>
    /// <param name="result">Список путей отсканированных файлов</param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    internal static void ScanDocuments(string device, string path, bool output, bool offline, ScanPageCallback callback, ScanCompletedCallback abort, ref List<string> result)
    {
      // Device and path are converted before the try block. If neither conversion throws, both are
      // released in the finally block.
      IntPtr device_ptr = NativeStringMarshal.StringToHGlobal((device), Encoding.UTF8);
      IntPtr path_ptr = NativeStringMarshal.StringToHGlobal((path), Encoding.UTF8);
      // This stays zero when the library returns no paths, so the finally block skips the array
      // release.
      IntPtr results_ptr = IntPtr.Zero;
      Int32 results_count = 0;
      try
      {
        // A null delegate becomes IntPtr.Zero, which the library receives as no callback.
        IntPtr callback_ptr = (callback != null) ? Marshal.GetFunctionPointerForDelegate(callback) : IntPtr.Zero;
        IntPtr abort_ptr = (abort != null) ? Marshal.GetFunctionPointerForDelegate(abort) : IntPtr.Zero;
        bool ret = ((IntPtr.Size == 8) ? scanImages64(device_ptr, path_ptr, output, offline, callback_ptr, abort_ptr, out results_ptr, out results_count) : scanImages32(device_ptr, path_ptr, output, offline, callback_ptr, abort_ptr, out results_ptr, out results_count)); // 64-32 bit
        // The library keeps only the raw function pointers taken from
        // GetFunctionPointerForDelegate, so both delegates must stay reachable until the native
        // scan returns. Without these KeepAlive calls the collector could reclaim a delegate
        // mid-scan, and the next page callback would jump into freed code.
        GC.KeepAlive(callback);
        GC.KeepAlive(abort);
        // Paths are collected before the success flag is checked. If a scan fails partway, the
        // caller's list still receives the pages scanned before the error, and then the exception
        // is thrown. The result list must already exist; a null list throws here.
        if (results_count > 0)
        {
          // results_ptr points to results_count string pointers. Each string is copied out as
          // UTF-8 before the array is released in the finally block.
          IntPtr[] a = new IntPtr[results_count];
          Marshal.Copy(results_ptr, a, 0, results_count);
          for (int i = 0; i < results_count; i++)
            result.Add(NativeStringMarshal.PtrToStringWithEncoding(a[i], Encoding.UTF8));
        }
        if (!ret)
        {
          // Error
          var message = GetLastErrorMessage();
          // Unlike the other wrappers, this exception also carries the native error code.
          throw new Exceptions.DigitalException(message, GetErrorCode());
        }
      }
      finally
      {
        if (device_ptr != IntPtr.Zero)
          Marshal.FreeHGlobal(device_ptr);
        if (path_ptr != IntPtr.Zero)
          Marshal.FreeHGlobal(path_ptr);
        // The array is freed together with its count, because the deleter takes both.
        if (results_ptr != IntPtr.Zero)
          FreeTextArray(results_ptr, results_count);
      }
    }

    /// <summary>
    /// Обёртка метода начала асинхр. распознавания.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    internal static string StartRecognizeImageAsync(string task, string path, eProcessCountryCode code, string output = null)
    {
      IntPtr pTask = IntPtr.Zero, pPath = IntPtr.Zero, pValue = IntPtr.Zero, pResult = IntPtr.Zero;
      try
      {
        pTask = NativeStringMarshal.StringToHGlobal((task), Encoding.UTF8);
        pPath = NativeStringMarshal.StringToHGlobal((path), Encoding.UTF8);
        if (!string.IsNullOrEmpty(output))
          pValue = NativeStringMarshal.StringToHGlobal((output), Encoding.UTF8);
        // This import takes no access key. On success it returns a key string, which is what
        // GetAsyncRecognitionResult expects.
        if ((IntPtr.Size == 8) ? recognizeInvoiceImageAsync64(pTask, pPath, (Int16)code, pValue, out pResult) : recognizeInvoiceImageAsync32(pTask, pPath, (Int16)code, pValue, out pResult)) // 64-32 bit
        {
          if (pResult == IntPtr.Zero) // Check returned value
            throw new Exceptions.DigitalException(LookupTable.ACggYHpWQ4(866) + path);
          // The key is copied into a managed string before FreeText releases the native copy.
          return NativeStringMarshal.PtrToStringWithEncoding(pResult, Encoding.UTF8);
        }
        // Error
        var message = GetLastErrorMessage();
        throw new Exceptions.DigitalException(message);
      }
      finally
      {
        if (pTask != IntPtr.Zero)
          Marshal.FreeHGlobal(pTask);
        if (pPath != IntPtr.Zero)
          Marshal.FreeHGlobal(pPath);
        if (pValue != IntPtr.Zero)
          Marshal.FreeHGlobal(pValue);
        if (pResult != IntPtr.Zero)
          FreeText(pResult);
      }
    }

    /// <summary>
    /// Вернуть результат асинхр. распознавания (для выполненных и для выполняемых заданий).
    /// Если для заданного ключа нет результата, возвращается ошибка.
    /// </summary>
    /// <param name="key">Ключ асинхронного результата</param>
    /// <returns>Строка результата</returns>
    [MethodImpl(MethodImplOptions.Synchronized)]
    internal static string GetAsyncRecognitionResult(string key)
    {
      IntPtr pKey = IntPtr.Zero, pResult = IntPtr.Zero;
      try
      {
        pKey = NativeStringMarshal.StringToHGlobal((key), Encoding.UTF8);
        // The access key comes first and the result key second, passed as a UTF-8 pointer.
        if ((IntPtr.Size == 8) ? recognizeInvoiceImageAsyncResult64(GetAccessKey(), pKey, out pResult) : recognizeInvoiceImageAsyncResult32(GetAccessKey(), pKey, out pResult)) // 64-32 bit
        {
          // A successful call that returns no result is reported with the key appended.
          if (pResult == IntPtr.Zero) // Check returned value
            throw new Exceptions.DigitalException(LookupTable.ACggYHpWQ4(940) + key);
          return NativeStringMarshal.PtrToStringWithEncoding(pResult, Encoding.UTF8);
        }
        // Error
        var message = GetLastErrorMessage();
        throw new Exceptions.DigitalException(message);
      }
      finally
      {
        if (pKey != IntPtr.Zero)
          Marshal.FreeHGlobal(pKey);
        if (pResult != IntPtr.Zero)
          FreeText(pResult);
      }
    }

    /// <summary>
    /// Обёртка метода проверки идёт ли настоящий момент асинхр. распознавание.
    /// </summary>
    /// <param name="task">Значение ключа распознавания</param>
    /// <returns>True or False</returns>
    [MethodImpl(MethodImplOptions.Synchronized)]
    internal static bool IsAsyncRecognitionRunning(string task)
    {
      IntPtr pPath = IntPtr.Zero;
      Int32 pCount = 0;
      try
      {
        pPath = NativeStringMarshal.StringToHGlobal((task), Encoding.UTF8);
        // The task string is passed as UTF-8. It is freed in the finally block whether or not the
        // call succeeds.
        if ((IntPtr.Size == 8) ? recognizeInvoiceImageAsyncRunning64(pPath, out pCount) : recognizeInvoiceImageAsyncRunning32(pPath, out pCount)) // 64-32 bit
        {
          // This returns true only when the library reports one or more tasks. A count of zero
          // means nothing is running.
          return pCount > 0;
        }
        // Error
        var message = GetLastErrorMessage();
        throw new Exceptions.DigitalException(message);
      }
      finally
      {
        if (pPath != IntPtr.Zero)
          Marshal.FreeHGlobal(pPath);
      }
    }

    /// <summary>
    /// Обёртка метода, отменяющего выполняемое асинхр. распознавание. 
    /// Если выполняемых заданий нет, функция завершается успешно. Если результаты заданий ещё не получены, вернётся ошибка.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    internal static void CancelAsyncRecognition(string task)
    {
      IntPtr pPath = IntPtr.Zero;
      try
      {
        pPath = NativeStringMarshal.StringToHGlobal((task), Encoding.UTF8);
        // Any false return becomes an exception carrying the library's last error text.
        if ((IntPtr.Size == 8) ? recognizeInvoiceImageAsyncCancel64(pPath) : recognizeInvoiceImageAsyncCancel32(pPath)) // 64-32 bit
          return;

        var message = GetLastErrorMessage();
        throw new Exceptions.DigitalException(message);
      }
      finally
      {
        if (pPath != IntPtr.Zero)
          Marshal.FreeHGlobal(pPath);
      }
    }

    /// <summary>
    /// Обёртка метода, очищающего результаты выполненных заданий асинхр. распознавания (отменяет выполняемые задания).
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    internal static void ClearAsyncRecognition(string task)
    {
      IntPtr pPath = IntPtr.Zero;
      try
      {
        pPath = NativeStringMarshal.StringToHGlobal((task), Encoding.UTF8);
        // Clearing also cancels running tasks. A false return becomes an exception.
        if ((IntPtr.Size == 8) ? recognizeInvoiceImageAsyncClear64(pPath) : recognizeInvoiceImageAsyncClear32(pPath)) // 64-32 bit
          return;

        var message = GetLastErrorMessage();
        throw new Exceptions.DigitalException(message);
      }
      finally
      {
        if (pPath != IntPtr.Zero)
          Marshal.FreeHGlobal(pPath);
      }
    }

    /// <summary>
    /// Оболочка для функции получения текста последней ошибки.
    /// </summary>
    /// <returns>Строка с текстом ошибки</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining | System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    internal static string GetLastErrorMessage()
    {
      // The text comes from the library that matches the process bitness. A null pointer means
      // there is no error text, and it becomes an exception of its own.
      var ptr = (IntPtr.Size == 8) ? getLastError64() : getLastError32();
      if (ptr == IntPtr.Zero)
        throw new Exceptions.DigitalException(LookupTable.ACggYHpWQ4(324));
      // The error text is read as UTF-8.
      return NativeStringMarshal.PtrToStringWithEncoding(ptr, Encoding.UTF8);
    }

    /// <summary>
    /// Оболочка для функции получения кода последней ошибки.
    /// </summary>
    /// <returns>Код последней ошибки</returns>
    [MethodImpl(MethodImplOptions.Synchronized)]
    internal static Int32 GetErrorCode()
    {
      // The code is returned as the library reports it, with no mapping.
      return (IntPtr.Size == 8) ? getLastErrorCode64() : getLastErrorCode32(); // 64-32 bit
    }

    /// <summary>
    /// Оболочка для функции удаления ранее выделенной памяти для строки.
    /// </summary>
    /// <param name="o">Pointer to buffer</param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    internal static void FreeText(IntPtr o)
    {
      // The pointer must come from a text-returning function of the same library. IntPtr.Size
      // picks that library, as it does for the allocating call.
      if (IntPtr.Size == 8) // 64-32 bit
        deleteText64(o);
      else
        deleteText32(o);
    }

    /// <summary>
    /// Оболочка для функции удаления ранее выделенной памяти для массива строк.
    /// </summary>
    /// <param name="o">Указатель на буфер</param>
    /// <param name="x">Количество элементов</param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    internal static void FreeTextArray(IntPtr o, Int32 x)
    {
      // x must be the element count the library reported together with the array.
      if (IntPtr.Size == 8) // 64-32 bit
        deleteTextArray64(o, x);
      else
        deleteTextArray32(o, x);
    }

    /// <summary>
    /// Оболочка для функции удаления ранее выделенной памяти для массива данных кадра.
    /// </summary>
    /// <param name="o">Pointer to buffer</param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    internal static void FreeLeptByteArray(IntPtr o)
    {
      // This is used for buffers from createThumbnail and shrinkImage.
      if (IntPtr.Size == 8) // 64-32 bit
        deleteLeptByteArray64(o);
      else
        deleteLeptByteArray32(o);
    }

    /// <summary>
    /// Оболочка для функции удаления ранее выделенной памяти для массива списка сканеров.
    /// </summary>
    /// <param name="o">Pointer to buffer</param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    internal static void FreeScannersArray(IntPtr o, Int32 x)
    {
      // x is the scanner count reported by getScanners.
      if (IntPtr.Size == 8) // 64-32 bit
        deleteScannersArray64(o, x);
      else
        deleteScannersArray32(o, x);
    }

    /// <summary>
    /// Оболочка для функции getMediaType.
    /// </summary>
    /// <param name="path">Путь к файлу</param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    internal static eMediaType ReadMediaType(string path)
    {
      // There is no try block here. The path is freed right after the native call and before the
      // error text is read.
      IntPtr pPath = NativeStringMarshal.StringToHGlobal((path), Encoding.UTF8);
      var ret = (IntPtr.Size == 8) ? getMediaType64(pPath, out int type) : getMediaType32(pPath, out type); // 64-32 bit
      if (pPath != IntPtr.Zero)
        Marshal.FreeHGlobal(pPath);
      // The cast is unchecked, so a value with no named eMediaType member still converts.
      if (ret)
        return (eMediaType)type;
      // Error
      var message = GetLastErrorMessage();
      throw new Exceptions.DigitalException(message);
    }

    /// <summary>
    /// Оболочка для функции getPageCount.
    /// </summary>
    /// <param name="path">Путь к файлу</param>
    [MethodImpl(MethodImplOptions.Synchronized)]
    internal static Int32 ReadPageCount(string path)
    {
      // The path is freed right after the native call. If the call fails, the error text is read
      // afterwards.
      IntPtr pPath = NativeStringMarshal.StringToHGlobal((path), Encoding.UTF8);
      var ret = (IntPtr.Size == 8) ? getPageCount64(pPath, out int pages) : getPageCount32(pPath, out pages); // 64-32 bit
      if (pPath != IntPtr.Zero)
        Marshal.FreeHGlobal(pPath);
      // The page count is returned as the library reports it.
      if (ret)
        return pages;
      // Error
      var message = GetLastErrorMessage();
      throw new Exceptions.DigitalException(message);
    }

    #endregion
  }
}
