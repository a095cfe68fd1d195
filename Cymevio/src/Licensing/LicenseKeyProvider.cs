/*
 * Enforces evaluation limits and supplies the license and RSA objects for a component-model
 * license provider. Two timer callbacks, one counting whole calendar days and one counting calls,
 * lock the same static object and update their counters. Each writes the encoded counters to the
 * registry, to a file beside the licensed assembly and to a file under the common application data
 * folder. Once a limit is passed, each marks the current license as evaluation-expired. An RSA
 * class applies PKCS#1 v1.5 block formats on top of LargeNumber; key components must be loaded
 * through FromXmlString or ImportParameters before any operation. The remaining types pair an
 * object with an address, hold a license key and trigger LicenseManager validation.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Licensing
{
    internal partial class LicenseKeyProvider : System.ComponentModel.LicenseProvider
    {
        private partial class DailyExpiryChecker
        {
            #region Methods (1) 

            // Internal Methods (1) 

            internal void CheckDailyExpiry(object state)
            {
                // Runs on each timer tick, as its signature matches TimerCallback. Under the
                // shared lock it adds the whole days elapsed since the stored reference date to
                // the day counter. It persists the encoded state only when that counter changed.
                // Once the counter passes the day limit, it marks the current license
                // evaluation-expired, stops its timer, and optionally shows a message and calls
                // y41Wpiob9. Every persistence step and the expiry handling swallow their
                // exceptions, so a failing write never aborts the tick.
                String registryRoot;
                String registryPath;
                Microsoft.Win32.RegistryKey baseKey;

                // lockTaken is set by Monitor.Enter only once the lock is held, and the finally
                // block checks it. An exception thrown before acquisition therefore never leads to
                // an Exit on a lock this thread does not own.
                bool lockTaken = false;
                object lockObject = null;
                try
                {
                    // The lock object is the static mQljqNhKP3, the same one CheckGlobalExpiry
                    // locks. The day check and the global tick check therefore never update
                    // counters or write at the same time.
                    System.Threading.Monitor.Enter(lockObject = LicenseKeyProvider.mQljqNhKP3, ref lockTaken);

                    int previousDays = 0;
                    System.DateTime today;

                    // Keeps the counter as it was before this tick, so the test below can tell
                    // whether any whole day has passed.
                    previousDays = U5SnRR1iF.tmAX9mk0Y;

                    // The sum differs from previousDays only when the elapsed whole days are
                    // non-zero. TimeSpan.Days truncates toward zero, so 23 hours since the
                    // reference date give 0 and nothing is written. Math.Abs makes a clock set
                    // back count as well: Days of -2 adds 2.
                    if (previousDays != U5SnRR1iF.tmAX9mk0Y + Math.Abs(System.DateTime.Now.Subtract(U5SnRR1iF.JOSSyGySO).Days)) {

                        // Example: a counter of 5 and a reference date three days before now give
                        // a new counter of 8.
                        U5SnRR1iF.tmAX9mk0Y = U5SnRR1iF.tmAX9mk0Y + Math.Abs(System.DateTime.Now.Subtract(U5SnRR1iF.JOSSyGySO).Days);
                        // Rebuilding the date from year, month and day drops the time of day. The
                        // next difference is then measured from today's midnight rather than from
                        // the moment of this tick.
                        today = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
                        U5SnRR1iF.JOSSyGySO = today;

                        // Publishes the new count on the current license object, so
                        // ExpirationDays_Current reflects the update at once.
                        IntelliLock.Licensing.bp.CurrentLicense.ExpirationDays_Current = U5SnRR1iF.tmAX9mk0Y;

                        try {
                            registryRoot = LicenseKeyProvider.al.iJGjEcc1W;
                            // The subkey is built from al.iJGjEcc1W, Fh6jaTpBaJ and a resource
                            // string fetched by number. Every open and create below uses the same
                            // concatenation, so they all target one key.
                            registryPath = LicenseKeyProvider.Fh6jaTpBaJ + (AccessPolicy.ResourceProvider.ch(33728));
                            baseKey = Microsoft.Win32.Registry.CurrentUser;
                            // QmJgOTNQR() picks the hive: LocalMachine when it returns true,
                            // otherwise CurrentUser. It is evaluated again before each open and
                            // create that follows.
                            if (LicenseKeyProvider.QmJgOTNQR()) baseKey = Microsoft.Win32.Registry.LocalMachine ;

                            
                            // A read-only open first tests whether the key exists. When it does
                            // not, CreateSubKey makes it, so the writable open that follows can
                            // succeed.
                            Microsoft.Win32.RegistryKey settingsKey = baseKey.OpenSubKey(registryRoot + registryPath, false);
                            if (settingsKey == null) {
                                baseKey = Microsoft.Win32.Registry.CurrentUser;
                                if (LicenseKeyProvider.QmJgOTNQR()) baseKey = Microsoft.Win32.Registry.LocalMachine;

                                settingsKey = baseKey.CreateSubKey(registryRoot + registryPath);
                            }
                            baseKey = Microsoft.Win32.Registry.CurrentUser;
                            if (LicenseKeyProvider.QmJgOTNQR()) baseKey = Microsoft.Win32.Registry.LocalMachine;

                            // The key is opened again with write access because the first handle
                            // is read-only. If it still cannot be opened, the null check skips the
                            // registry copy and the file copies below still run.
                            settingsKey = baseKey.OpenSubKey(registryRoot + registryPath, true);
                            if (settingsKey != null) {
                                // The value name is another resource string. The data is the state
                                // encoded by U5SnRR1iF.sBuVHrlQr from jgNGwqYuB and JOSSyGySO, the
                                // same text written to both files below.
                                settingsKey.SetValue(AccessPolicy.ResourceProvider.ch(33734), U5SnRR1iF.sBuVHrlQr(jgNGwqYuB, JOSSyGySO));
                                settingsKey.Close();
                            }

                        }
                        catch
                        {
                        }

                        // Write to file
                        try
                        {
                            // The path comes from ResourceProvider.sBuVHrlQr on sWMRiPSFJ's
                            // assembly. QOnYk4YSH receives that path's directory only when the
                            // path is non-empty and names an existing file.
                            if (AccessPolicy.ResourceProvider.sBuVHrlQr(sWMRiPSFJ.Assembly).ToString().Length > 0 && System.IO.File.Exists(AccessPolicy.ResourceProvider.sBuVHrlQr(sWMRiPSFJ.Assembly).ToString())) LicenseKeyProvider.QOnYk4YSH(System.IO.Path.GetDirectoryName(AccessPolicy.ResourceProvider.sBuVHrlQr(sWMRiPSFJ.Assembly).ToString()), LicenseKeyProvider.ISUjiKhopL, U5SnRR1iF.sBuVHrlQr(jgNGwqYuB, JOSSyGySO));
                        }
                        catch
                        {
                        }
                        // Write to file: "ProgramData"
                        try
                        {
                            // The path is plain string concatenation, so al.YZBFcqHGi and
                            // ISUjiKhopL must carry their own separators. FileMode.Create replaces
                            // any earlier file, so only the latest state remains.
                            System.IO.FileStream stream = new System.IO.FileStream(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + LicenseKeyProvider.al.YZBFcqHGi + LicenseKeyProvider.ISUjiKhopL, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
                            // Encoding.Unicode yields UTF-16 little-endian bytes, two per
                            // character, and GetBytes adds no byte order mark.
                            byte[] buffer = System.Text.Encoding.Unicode.GetBytes(U5SnRR1iF.sBuVHrlQr(jgNGwqYuB, JOSSyGySO));
                            stream.Write(buffer, 0, buffer.Length);
                            stream.Close();
                        }
                        catch
                        {
                        }
                    }


                    // Evaluated on every tick, not only when the day count changed. The test is
                    // strict: a limit of 30 expires at 31 days, not at 30.
                    if (U5SnRR1iF.tmAX9mk0Y > YZBFcqHGi.ly05Mix7S)
                    {
                        Statistics.U5SnRR1iF++;
                        // Counts the ticks that found the limit passed. When Xc4eRkaQH is set,
                        // action waits for this count to reach ExpiryThreshold.
                        ExpiredCount++;

                        // With Xc4eRkaQH true, the expiry acts only on the tick where ExpiredCount
                        // equals ExpiryThreshold exactly; a threshold of 3 acts on the third
                        // over-limit tick. With it false, the test is ExpiredCount > 0, which
                        // holds right after the increment, so the first over-limit tick acts.
                        if ((YZBFcqHGi.Xc4eRkaQH && this.ExpiryThreshold == ExpiredCount) || (!YZBFcqHGi.Xc4eRkaQH && ExpiredCount > 0))
                        {
                            try
                            {
                                // The status is set first, then copied to the per-location field
                                // matching LicenseLocation (HDD or ExternalAssembly). For any
                                // other location only LicenseStatus changes.
                                IntelliLock.Licensing.bp.CurrentLicense.LicenseStatus = IntelliLock.Licensing.LicenseStatus.EvaluationExpired;
                                if (IntelliLock.Licensing.bp.CurrentLicense.LicenseLocation == IntelliLock.Licensing.LicenseStorage.HDD) IntelliLock.Licensing.bp.CurrentLicense.LicenseStatus_HDD = IntelliLock.Licensing.bp.CurrentLicense.LicenseStatus;
                                if (IntelliLock.Licensing.bp.CurrentLicense.LicenseLocation == IntelliLock.Licensing.LicenseStorage.ExternalAssembly) IntelliLock.Licensing.bp.CurrentLicense.LicenseStatus_ExternalAssembly = IntelliLock.Licensing.bp.CurrentLicense.LicenseStatus;

                                // Disposing the timer stops further scheduled ticks, so these
                                // expiry actions run once for this checker.
                                this.ExpiryTimer.Dispose();

                                if (YZBFcqHGi.Fvhv2irZV)
                                {
                                    // Here tmAX9mk0Y exceeds ly05Mix7S; for example 31 against 30
                                    // gives -1, which the clamp turns into 0 for the message.
                                    int remainingDays = YZBFcqHGi.ly05Mix7S - U5SnRR1iF.tmAX9mk0Y;
                                    if (remainingDays < 0) remainingDays = 0;
                                    string message = YZBFcqHGi.wdw86F3fP;

                                    // The search strings come from fields of al. They are replaced
                                    // in the template wdw86F3fP by days used, the day limit and
                                    // days left, for example 31, 30 and 0.
                                    message = message.Replace(LicenseKeyProvider.al.tmAX9mk0Y, U5SnRR1iF.tmAX9mk0Y.ToString());
                                    message = message.Replace(LicenseKeyProvider.al.SapajYpZy, YZBFcqHGi.ly05Mix7S.ToString());
                                    message = message.Replace(LicenseKeyProvider.al.QmJgOTNQR, remainingDays.ToString());

                                    // With QpAr1BgP5 set, a new timer is stored in the static
                                    // at.ix before the message is shown. Its callback, iJGjEcc1W
                                    // on a fresh instance, first fires after 90 seconds and then
                                    // every 30 seconds. DyxiKr1A6 is then called with the process
                                    // main window handle and false; a failure there is ignored so
                                    // the message still appears.
                                    if (YZBFcqHGi.QpAr1BgP5)
                                    {
                                        LicenseKeyProvider.at.ix = new System.Threading.Timer(new System.Threading.TimerCallback(new LicenseKeyProvider.at().iJGjEcc1W), null, 90000, 30000);
                                        try
                                        {
                                            LicenseKeyProvider.DyxiKr1A6(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle, false);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    ShowMessage(message);
                                }


                                // QpAr1BgP5 is tested again outside the message branch. y41Wpiob9
                                // with dk() and 1 is therefore called even when Fvhv2irZV turns
                                // the message off.
                                if (YZBFcqHGi.QpAr1BgP5)
                                {
                                    try
                                    {
                                        LicenseKeyProvider.y41Wpiob9(LicenseKeyProvider.dk(), 1);
                                    }
                                    catch
                                    {
                                    }
                                    // Returning inside the try still runs the finally block, so
                                    // the lock is released.
                                    return;
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken) System.Threading.Monitor.Exit(lockObject);
                }
            }

            #endregion Methods 
        }

        /// <summary>
        /// Counts calls rather than days. Each CheckGlobalExpiry call adds one to
        /// counters.ZIKoxgC6v and persists it, encoded with keyBytes and vectorBytes, to the same
        /// three kinds of place the day check uses. It expires the license once the count reaches
        /// settings.il. GlobalTimer is not assigned in this class; it has to be set before the
        /// limit is reached, because the expiry branch calls Dispose on it.
        /// </summary>
        private class GlobalExpiryChecker
        {
            #region Fields (6) 

            internal System.Threading.Timer GlobalTimer;
            /// <summary>
            /// Supplies the limit il, the message template and the flags that select message and
            /// follow-up actions.
            /// </summary>
            private LicenseKeyProvider.an settings;
            /// <summary>
            /// Holds the tick counter ZIKoxgC6v and the encoder sBuVHrlQr whose output is
            /// persisted.
            /// </summary>
            private LicenseKeyProvider.am counters;
            /// <summary>
            /// Its assembly locates the directory for the file copy beside the licensed assembly.
            /// </summary>
            private System.Type licensedType;
            /// <summary>
            /// keyBytes and vectorBytes are passed unchanged to counters.sBuVHrlQr on every write.
            /// </summary>
            private byte[] keyBytes;
            private byte[] vectorBytes;

            #endregion Fields 

            #region Constructors (1) 

            /// <summary>
            /// Stores the references it receives. The arrays, settings and counters objects stay
            /// shared with the caller rather than copied.
            /// </summary>
            public GlobalExpiryChecker(LicenseKeyProvider.an settings, LicenseKeyProvider.am counters, System.Type licensedType, byte[] keyBytes, byte[] vectorBytes)
            {
                // SLV0fFIsptsZtjvFft17 is called first in each constructor in this file, before
                // any field is set.
                ControlBootstrap.ComponentInitializer.SLV0fFIsptsZtjvFft17();

                // These empty arrays are overwritten by the parameters a few lines later. A null
                // argument therefore ends up stored as null, not as an empty array.
                this.keyBytes = new byte[0];
                this.vectorBytes = new byte[0];

                this.settings = settings;
                this.counters = counters;
                this.licensedType = licensedType;
                this.keyBytes = keyBytes;
                this.vectorBytes = vectorBytes;
            }

            #endregion Constructors 

            #region Methods (1) 

            // Internal Methods (1) 

            internal void CheckGlobalExpiry(object state)
            {
                // Matches TimerCallback. Under the shared lock each call raises the counter by
                // one, publishes it as GlobalTime_Current, writes the encoded counters to the
                // registry and two files, and at the limit marks the license expired. Unlike the
                // day check, the write happens on every call. The expiry block has no catch of its
                // own, so an exception from it passes out through the finally that releases the
                // lock.
                String registryRoot;
                String registryPath;
                Microsoft.Win32.RegistryKey baseKey;

                bool lockTaken = false;
                object lockObject = null;
                try
                {
                    // Same static lock object as CheckDailyExpiry, so the two checkers serialize
                    // their updates and writes.
                    System.Threading.Monitor.Enter(lockObject = LicenseKeyProvider.mQljqNhKP3, ref lockTaken);


                    // The counter rises on every call regardless of elapsed time, so the timer
                    // period decides what one unit means. For example, a one-minute period with il
                    // at 60 expires after about an hour of running.
                    this.counters.ZIKoxgC6v++;

                    IntelliLock.Licensing.bp.CurrentLicense.GlobalTime_Current = this.counters.ZIKoxgC6v;

                    try {
                        registryRoot = LicenseKeyProvider.al.iJGjEcc1W;
                        // The registry subkey suffix and the value name below are different
                        // resource strings from those in the day check.
                        registryPath = LicenseKeyProvider.Fh6jaTpBaJ + (AccessPolicy.ResourceProvider.ch(33740));
                        baseKey = Microsoft.Win32.Registry.CurrentUser;
                        if (LicenseKeyProvider.QmJgOTNQR()) baseKey = Microsoft.Win32.Registry.LocalMachine;

                        Microsoft.Win32.RegistryKey settingsKey = baseKey.OpenSubKey(registryRoot + registryPath, false);
                        if (settingsKey == null) {
                            baseKey = Microsoft.Win32.Registry.CurrentUser;
                            if (LicenseKeyProvider.QmJgOTNQR()) baseKey = Microsoft.Win32.Registry.LocalMachine;

                            settingsKey = baseKey.CreateSubKey(registryRoot + registryPath);
                        }
                        baseKey = Microsoft.Win32.Registry.CurrentUser;
                        if (LicenseKeyProvider.QmJgOTNQR()) baseKey = Microsoft.Win32.Registry.LocalMachine;

                        settingsKey = baseKey.OpenSubKey(registryRoot + registryPath, true);
                        if (settingsKey != null) {
                            settingsKey.SetValue(AccessPolicy.ResourceProvider.ch(33746), this.counters.sBuVHrlQr(keyBytes, vectorBytes));
                            settingsKey.Close();
                        }

                    }
                    catch
                    {
                    }

                    // Write to file
                    try
                    {
                        // As in the day check, this copy is written only when the path from
                        // ResourceProvider.sBuVHrlQr on licensedType's assembly is non-empty and
                        // names an existing file.
                        if (AccessPolicy.ResourceProvider.sBuVHrlQr(licensedType.Assembly).ToString().Length > 0 && System.IO.File.Exists(AccessPolicy.ResourceProvider.sBuVHrlQr(licensedType.Assembly).ToString())) LicenseKeyProvider.QOnYk4YSH(System.IO.Path.GetDirectoryName(AccessPolicy.ResourceProvider.sBuVHrlQr(licensedType.Assembly).ToString()), LicenseKeyProvider.ISUjiKhopL, this.counters.sBuVHrlQr(this.keyBytes, this.vectorBytes));
                    }
                    catch
                    {
                    }
                    // Write to file: "ProgramData"
                    try
                    {
                        // FileMode.Create truncates the file on each call, so it holds just the
                        // latest encoded counters.
                        System.IO.FileStream stream = new System.IO.FileStream(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + LicenseKeyProvider.al.YZBFcqHGi + LicenseKeyProvider.ISUjiKhopL, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
                        byte[] buffer = System.Text.Encoding.Unicode.GetBytes(this.counters.sBuVHrlQr(this.keyBytes, this.vectorBytes));
                        stream.Write(buffer, 0, buffer.Length);
                        stream.Close();
                    }
                    catch
                    {
                    }


                    // Uses >=, unlike the strict > of the day check: with il at 60, the sixtieth
                    // call expires.
                    if (this.counters.ZIKoxgC6v >= this.settings.il)
                    {
                        IntelliLock.Licensing.bp.CurrentLicense.LicenseStatus = IntelliLock.Licensing.LicenseStatus.EvaluationExpired;
                        if (IntelliLock.Licensing.bp.CurrentLicense.LicenseLocation == IntelliLock.Licensing.LicenseStorage.HDD) IntelliLock.Licensing.bp.CurrentLicense.LicenseStatus_HDD = IntelliLock.Licensing.bp.CurrentLicense.LicenseStatus;
                        if (IntelliLock.Licensing.bp.CurrentLicense.LicenseLocation == IntelliLock.Licensing.LicenseStorage.ExternalAssembly) IntelliLock.Licensing.bp.CurrentLicense.LicenseStatus_ExternalAssembly = IntelliLock.Licensing.bp.CurrentLicense.LicenseStatus;

                        // Stops further ticks. If GlobalTimer was never set, this throws a
                        // NullReferenceException that nothing inside this method catches.
                        this.GlobalTimer.Dispose();

                        if (this.settings.TaLwUVtV9)
                        {
                            // The branch guarantees the counter is at least il, so the difference
                            // is 0 or below (60 - 60 = 0), and the clamp keeps it at 0.
                            int remainingTime = this.settings.il - this.counters.ZIKoxgC6v;
                            if (remainingTime < 0) remainingTime = 0;
                            string message = this.settings.KgcsxKJB0;

                            // Fills the template KgcsxKJB0 with the count, the limit and the
                            // remaining time, using the search strings in al's NOEcmWeyy,
                            // WDjNdg85X and DyxiKr1A6 fields.
                            message = message.Replace(LicenseKeyProvider.al.NOEcmWeyy, this.counters.ZIKoxgC6v.ToString());
                            message = message.Replace(LicenseKeyProvider.al.WDjNdg85X, this.settings.il.ToString());
                            message = message.Replace(LicenseKeyProvider.al.DyxiKr1A6, remainingTime.ToString());

                            // Same sequence as the day check. A new timer stored in at.ix first
                            // fires after 90 s and then every 30 s, and DyxiKr1A6 receives the
                            // main window handle; its failure is ignored.
                            if (this.settings.QpAr1BgP5)
                            {
                                LicenseKeyProvider.at.ix = new System.Threading.Timer(new System.Threading.TimerCallback(new LicenseKeyProvider.at().iJGjEcc1W), null, 90000, 30000);
                                try
                                {
                                    LicenseKeyProvider.DyxiKr1A6(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle, false);
                                }
                                catch
                                {
                                }
                            }
                            ShowMessage(message);
                        }

                        // Runs whether or not TaLwUVtV9 showed a message, and a failure in
                        // y41Wpiob9 is ignored.
                        if (this.settings.QpAr1BgP5)
                        {
                            try
                            {
                                LicenseKeyProvider.y41Wpiob9(LicenseKeyProvider.dk(), 1);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken) System.Threading.Monitor.Exit(lockObject);
                }
            }
            #endregion Methods 
        }

        /// <summary>
        /// Pairs an object reference with a native address. The explicit conversion and ToAddress
        /// both yield Address, and GetTarget and GetAddress return the fields unchanged. Being a
        /// struct, each assignment copies both fields.
        /// </summary>
        [ComVisible(true)]
        internal struct ObjectHandle
        {
            #region Fields (2) 

            internal object Target;
            internal System.IntPtr Address;

            #endregion Fields 

            #region Constructors (1) 

            public ObjectHandle(object target, IntPtr address)
            {
                ControlBootstrap.ComponentInitializer.SLV0fFIsptsZtjvFft17();

                this.Target = target;
                this.Address = address;
            }

            #endregion Constructors 

            #region Operators (4) 

            public Object GetTarget()
            {
                return this.Target;
            }

            public IntPtr GetAddress()
            {
                return this.Address;
            }

            public static explicit operator System.IntPtr(LicenseKeyProvider.ObjectHandle handle)
            { return handle.Address; }

            public static IntPtr ToAddress(LicenseKeyProvider.ObjectHandle handle)
            {
                return handle.Address;
            }

            #endregion Operators 
        }

        /// <summary>
        /// The LicenseProvider attribute makes LicenseManager consult LicenseKeyProvider for this
        /// type. ValidateLicense passes a type, resolved from a runtime handle number, to
        /// LicenseManager.Validate, which throws LicenseException when no valid license is granted.
        /// </summary>
        [LicenseProvider(typeof(LicenseKeyProvider))]
        private class LicenseValidator
        {
            #region Methods (1) 

            // Private Methods (1) 

            private void ValidateLicense()
            {
                System.ComponentModel.LicenseManager.Validate(System.Type.GetTypeFromHandle(Support.ResourceTypeProvider.e53w34m968awCm9P85taUZe(33554484)));
            }

            #endregion Methods 

            #region Constructors (1) 

            public LicenseValidator()
            {
                ControlBootstrap.ComponentInitializer.SLV0fFIsptsZtjvFft17();
            }

            #endregion Constructors 
        }

        /// <summary>
        /// License object the provider can hand out. It keeps the owning object and the key string,
        /// exposes the key through LicenseKey, and releases nothing on Dispose.
        /// </summary>
        private class ProviderLicense : System.ComponentModel.License
        {
            #region Fields (2) 

            private object owner;
            private string licenseKey;

            #endregion Fields 

            #region Constructors (1) 

            public ProviderLicense(object owner, string licenseKey)
            {
                ControlBootstrap.ComponentInitializer.SLV0fFIsptsZtjvFft17();

                this.owner = owner;

                this.licenseKey = licenseKey;
            }

            #endregion Constructors 

            #region Properties (1) 

            public override string LicenseKey
            {
                get
                {
                    return this.licenseKey;
                }
            }

            #endregion Properties 

            #region Methods (1) 

            // Public Methods (1) 

            public override void Dispose()
            {
            }

            #endregion Methods 
        }

        /// <summary>
        /// RSA with PKCS#1 v1.5 block formats built on LargeNumber. The raw public operation backs
        /// encryption and signature checks; the raw private one backs decryption and signing. Sizes
        /// are in bytes of keyLength (256 for the default 2048 bits), and every raw input must be
        /// exactly that long.
        /// </summary>
        internal class RsaPkcs1Provider : System.Security.Cryptography.RSA
        {
            #region Fields (12) 

            /// <summary>
            /// These match the literal type bytes written at block[1]: 0x01 in SignDigestPkcs1 and
            /// 0x02 in EncryptPkcs1.
            /// </summary>
            private const int BlockTypeSignature = 1;
            private const int BlockTypeEncryption = 2;
            private static byte[] mdDigestHeader;
            private static byte[] sha1DigestHeader;
            /// <summary>
            /// Key size in bytes, not bits; KeySize multiplies it by 8.
            /// </summary>
            private int keyLength;
            /// <summary>
            /// Each component is null until imported; public operations need only the modulus and
            /// exponent.
            /// </summary>
            private LicenseKeyProvider.LargeNumber modulus;
            private LicenseKeyProvider.LargeNumber exponent;
            private LicenseKeyProvider.LargeNumber primeP;
            private LicenseKeyProvider.LargeNumber primeQ;
            private LicenseKeyProvider.LargeNumber exponentP;
            private LicenseKeyProvider.LargeNumber exponentQ;
            private LicenseKeyProvider.LargeNumber coefficient;
            private LicenseKeyProvider.LargeNumber privateExponent;

            #endregion Fields 

            #region Constructors (3) 

            public RsaPkcs1Provider()
            {
                ControlBootstrap.ComponentInitializer.SLV0fFIsptsZtjvFft17();

                // 2048 bits
                this.keyLength = 2048 / 8;
            }

            /// <summary>
            /// Integer division truncates: 1024 gives 128 bytes, but 1020 gives 127.
            /// </summary>
            public RsaPkcs1Provider(int keySize)
            {
                ControlBootstrap.ComponentInitializer.SLV0fFIsptsZtjvFft17();

                this.keyLength = keySize / 8;
            }

            static RsaPkcs1Provider()
            {
                ControlBootstrap.ComponentInitializer.SLV0fFIsptsZtjvFft17();
                // ASN.1 DigestInfo header for MD2, MD4 and MD5 hashes (byte 13 holds the algorithm)
                mdDigestHeader = new byte[] { 0x30, 0x20, 0x30, 0x0c, 0x06, 0x08, 0x2a, 0x86, 0x48, 0x86, 0xf7, 0x0d, 0x02, 0x00, 0x05, 0x00, 0x04, 0x10 };
                // ASN.1 DigestInfo header for SHA-1 hash
                sha1DigestHeader = new byte[] { 0x30, 0x21, 0x30, 0x09, 0x06, 0x05, 0x2b, 0x0e, 0x03, 0x02, 0x1a, 0x05, 0x00, 0x04, 0x14 };
            }

            #endregion Constructors 

            #region Methods (23) 

            // Public Methods (18) 

            public override void FromXmlString(string xmlString)
            {
                // Clears every component first, so elements absent from the XML leave null fields.
                // It then reads node by node until the reader reports no more content.
                System.IO.StringReader stringReader = new System.IO.StringReader(xmlString);
                System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(stringReader);
                // With Prohibit, the reader throws on a DOCTYPE instead of processing it.
                reader.DtdProcessing = System.Xml.DtdProcessing.Prohibit;

                string elementName;
                this.privateExponent = null;
                this.modulus = this.exponent = this.primeP = this.primeQ = this.exponentP = this.exponentQ = this.coefficient = null;
                while (true)
                {
                    switch (reader.MoveToContent())
                    {
                        case System.Xml.XmlNodeType.None:
                            return;
                        case System.Xml.XmlNodeType.Element:
                            elementName = reader.Name;
                            // Each TryReadParameter call compares the element name
                            // case-insensitively with a resource string. The first match reads
                            // that element's Base64 text into the given field and restarts the
                            // loop.
                            if (TryReadParameter(reader, elementName, AccessPolicy.ResourceProvider.ch(33752), ref this.modulus))
                            {
                                continue;
                            }
                            if (TryReadParameter(reader, elementName, AccessPolicy.ResourceProvider.ch(33770), ref this.exponent))
                            {
                                continue;
                            }
                            if (TryReadParameter(reader, elementName, AccessPolicy.ResourceProvider.ch(33790), ref this.primeP))
                            {
                                continue;
                            }
                            if (TryReadParameter(reader, elementName, AccessPolicy.ResourceProvider.ch(33796), ref this.primeQ))
                            {
                                continue;
                            }
                            if (TryReadParameter(reader, elementName, AccessPolicy.ResourceProvider.ch(33802), ref this.exponentP))
                            {
                                continue;
                            }
                            if (TryReadParameter(reader, elementName, AccessPolicy.ResourceProvider.ch(33810), ref this.exponentQ))
                            {
                                continue;
                            }
                            if (TryReadParameter(reader, elementName, AccessPolicy.ResourceProvider.ch(33818), ref this.coefficient))
                            {
                                continue;
                            }
                            if (TryReadParameter(reader, elementName, AccessPolicy.ResourceProvider.ch(33838), ref this.privateExponent))
                            {
                                continue;
                            }
                            // An element matching none of the names has its text consumed by
                            // ReadString and is otherwise ignored.
                            reader.ReadString();
                            continue;
                        // An end tag leaves the switch and is consumed by ReadEndElement. Any
                        // other content node, such as text outside a matched element, throws
                        // ArgumentException.
                        case System.Xml.XmlNodeType.EndElement:
                            break;
                        default:
                            throw new System.ArgumentException();
                    }
                    reader.ReadEndElement();
                }
            }

            /// <summary>
            /// Modulus and Exponent are always wrapped. Each private component is set only when
            /// present, so public-only parameters leave privateExponent null, and PrivateDecryptRaw
            /// then throws.
            /// </summary>
            public override void ImportParameters(System.Security.Cryptography.RSAParameters parameters)
            {
                this.modulus = new LicenseKeyProvider.LargeNumber(parameters.Modulus);
                this.exponent = new LicenseKeyProvider.LargeNumber(parameters.Exponent);
                this.primeP = ((!object.ReferenceEquals(parameters.P, null)) ? new LicenseKeyProvider.LargeNumber(parameters.P) : null);
                this.primeQ = ((!object.ReferenceEquals(parameters.Q, null)) ? new LicenseKeyProvider.LargeNumber(parameters.Q) : null);
                this.exponentP = ((!object.ReferenceEquals(parameters.DP, null)) ? new LicenseKeyProvider.LargeNumber(parameters.DP) : null);
                this.exponentQ = ((!object.ReferenceEquals(parameters.DQ, null)) ? new LicenseKeyProvider.LargeNumber(parameters.DQ) : null);
                this.coefficient = ((!object.ReferenceEquals(parameters.InverseQ, null)) ? new LicenseKeyProvider.LargeNumber(parameters.InverseQ) : null);
                this.privateExponent = ((!object.ReferenceEquals(parameters.D, null)) ? new LicenseKeyProvider.LargeNumber(parameters.D) : null);
            }

            /// <summary>
            /// With includePrivateParameters true, every private component is converted, so all of
            /// them must have been imported. Otherwise only the modulus and exponent are filled in.
            /// </summary>
            public override System.Security.Cryptography.RSAParameters ExportParameters(bool includePrivateParameters)
            {
                System.Security.Cryptography.RSAParameters parameters = default(System.Security.Cryptography.RSAParameters);
                parameters.Modulus = this.modulus.YZBFcqHGi();
                parameters.Exponent = this.exponent.YZBFcqHGi();
                if (includePrivateParameters)
                {
                    parameters.P = this.primeP.YZBFcqHGi();
                    parameters.Q = this.primeQ.YZBFcqHGi();
                    parameters.DP = this.exponentP.YZBFcqHGi();
                    parameters.DQ = this.exponentQ.YZBFcqHGi();
                    parameters.InverseQ = this.coefficient.YZBFcqHGi();
                    parameters.D = this.privateExponent.YZBFcqHGi();
                }
                return parameters;
            }

            // Raw public key operation
            public byte[] PublicEncryptRaw(byte[] data)
            {
                // Throws ArgumentException when the input is not exactly keyLength bytes, when the
                // modulus is missing, or when the value is not below the modulus.
                if (data.Length != this.keyLength)
                {
                    throw new System.ArgumentException(AccessPolicy.ResourceProvider.ch(33844));
                }
                if (object.ReferenceEquals(this.modulus, null))
                {
                    throw new System.ArgumentException(AccessPolicy.ResourceProvider.ch(33916));
                }
                LicenseKeyProvider.LargeNumber value = new LicenseKeyProvider.LargeNumber(data);
                if (value >= this.modulus)
                {
                    throw new System.ArgumentException(AccessPolicy.ResourceProvider.ch(33942));
                }
                // sWMRiPSFJ combines the value with the public exponent and modulus. The result
                // can have fewer bytes than the key, so PadLeft restores leading zeros; for
                // example, 255 bytes become 256.
                value = value.sWMRiPSFJ(this.exponent, this.modulus);
                byte[] result = value.YZBFcqHGi();
                return this.PadLeft(result, this.keyLength);
            }

            // Raw private key operation
            public byte[] PrivateDecryptRaw(byte[] data)
            {
                // Same checks as PublicEncryptRaw but requires privateExponent. SignDigestPkcs1
                // and DecryptPkcs1 both go through here.
                if (data.Length != this.keyLength)
                {
                    throw new System.ArgumentException(AccessPolicy.ResourceProvider.ch(33988));
                }
                if (object.ReferenceEquals(this.privateExponent, null))
                {
                    throw new System.ArgumentException(AccessPolicy.ResourceProvider.ch(34060));
                }
                LicenseKeyProvider.LargeNumber value = new LicenseKeyProvider.LargeNumber(data);
                if (value >= this.modulus)
                {
                    throw new System.ArgumentException(AccessPolicy.ResourceProvider.ch(34102));
                }
                value = value.sWMRiPSFJ(this.privateExponent, this.modulus);
                byte[] result = value.YZBFcqHGi();
                return this.PadLeft(result, this.keyLength);
            }

            /// <summary>
            /// Returns false unless primeP times primeQ equals the modulus and HdvpRt4ZL of the
            /// exponent and (p-1)(q-1) equals 1. Example: p 61 and q 53 must give a modulus of
            /// 3233, and (p-1)(q-1) is 60 × 52 = 3120.
            /// </summary>
            public bool ValidateKey()
            {
                LicenseKeyProvider.LargeNumber product = this.primeP * this.primeQ;
                if (product != this.modulus) return false;
                LicenseKeyProvider.LargeNumber pMinusOne = this.primeP - (LicenseKeyProvider.LargeNumber)1;
                LicenseKeyProvider.LargeNumber qMinusOne = this.primeQ - (LicenseKeyProvider.LargeNumber)1;
                LicenseKeyProvider.LargeNumber phi = pMinusOne * qMinusOne;
                LicenseKeyProvider.LargeNumber divisor = this.exponent.HdvpRt4ZL(phi);
                if (divisor != 1u) return false;
                return true;
            }

            // PKCS v1.5 encryption
            public byte[] EncryptPkcs1(byte[] data, bool useOaep)
            {
                // OAEP is refused. The block is 00 02, paddingLength random bytes, 00, then the
                // data. At least 8 padding bytes are required, so data may be at most keyLength -
                // 11 bytes, 245 for a 256-byte key. For 100 bytes of data, paddingLength is 153
                // and the data starts at offset 156.
                if (useOaep)
                {
                    throw new System.ArgumentException(AccessPolicy.ResourceProvider.ch(34148));
                }
                int dataLength = data.Length;
                int paddingLength = this.keyLength - 3 - dataLength;
                if (paddingLength < 8)
                {
                    throw new System.ArgumentException(AccessPolicy.ResourceProvider.ch(34218));
                }
                byte[] block = new byte[this.keyLength];
                block[0] = 0x00; // force decryption block to be < modulus
                block[1] = 0x02;

                byte[] padding = new byte[paddingLength];
                System.Security.Cryptography.RNGCryptoServiceProvider random = new System.Security.Cryptography.RNGCryptoServiceProvider();
                random.GetBytes(padding);
                // make sure the bytes are non-zero
                for (int index = 0; index < paddingLength; index++)
                {
                    // A zero byte takes the low byte of its position, so position 5 becomes 5.
                    // Positions whose low byte is 0 (0, 256, 512) are forced to 0x01. No padding
                    // byte stays zero, so the 00 separator remains the first zero after the
                    // header.
                    if (padding[index] == 0x00)
                    {
                        padding[index] = (byte)index;
                    }
                    if ((byte)index == 0x00)
                    {
                        padding[index] = 0x01;
                    }
                }

                System.Array.Copy(padding, 0, block, 2, paddingLength);
                // The separator lands at offset paddingLength + 2 and the data follows it, filling
                // the block to exactly keyLength bytes.
                block[paddingLength + 2] = 0x00;
                System.Array.Copy(data, 0, block, paddingLength + 3, dataLength);
                return this.PublicEncryptRaw(block);
            }

            // PKCS v1.5 decryption
            public byte[] DecryptPkcs1(byte[] data, bool useOaep)
            {
                // Refuses OAEP, runs the raw private operation and checks the 00 02 header. It
                // then returns everything after the first zero found from offset 2.
                if (useOaep)
                {
                    throw new System.ArgumentException(AccessPolicy.ResourceProvider.ch(34250));
                }
                byte[] block = this.PrivateDecryptRaw(data);
                if (block[0] != 0x00 || block[1] != 0x02)
                {
                    throw new System.ArgumentException(AccessPolicy.ResourceProvider.ch(34320));
                }
                int blockLength = block.Length;
                // The scan stops before the last byte, so a block whose only zero is in the final
                // position throws. A zero at offset 155 of a 256-byte block returns 100 bytes.
                for (int index = 2; index < blockLength - 1; index++)
                {
                    if (block[index] == 0x00)
                    {
                        // start of message
                        index++;
                        int messageLength = blockLength - index;
                        byte[] message = new byte[messageLength];
                        System.Array.Copy(block, index, message, 0, messageLength);
                        return message;
                    }
                }
                throw new System.ArgumentException(AccessPolicy.ResourceProvider.ch(34370));
            }

            public LicenseKeyProvider.RsaPkcs1Provider.HashKind ResolveHashAlgorithm(string oid)
            {
                // Compares the OID case-insensitively with the OIDs CryptoConfig maps from two
                // resource names, giving MD5 or SHA1. Any other OID throws.
                if (string.Compare(oid, System.Security.Cryptography.CryptoConfig.MapNameToOID(AccessPolicy.ResourceProvider.ch(34404)), true) == 0)
                {
                    return LicenseKeyProvider.RsaPkcs1Provider.HashKind.MD5;
                }
                if (string.Compare(oid, System.Security.Cryptography.CryptoConfig.MapNameToOID(AccessPolicy.ResourceProvider.ch(34414)), true) == 0)
                {
                    return LicenseKeyProvider.RsaPkcs1Provider.HashKind.SHA1;
                }
                throw new System.ArgumentException(AccessPolicy.ResourceProvider.ch(34426));
            }


            // PKCS v1.5 signature
            public byte[] SignHash(byte[] digest, string oid)
            {
                // Signs the caller's digest as given; nothing is hashed here.
                LicenseKeyProvider.RsaPkcs1Provider.HashKind hashKind = this.ResolveHashAlgorithm(oid);
                return this.SignDigestPkcs1(digest, hashKind);
            }

            // PKCS v1.5 signature
            public byte[] SignDigestPkcs1(byte[] digest, LicenseKeyProvider.RsaPkcs1Provider.HashKind hashKind)
            {
                // Sizes the padding from the message length: 34 bytes (18 header + 16 digest) for
                // the MD family, 35 (15 + 20) for SHA-1, or the digest alone for NONE. For a
                // 256-byte key and MD5, paddingLength is 219 and the header starts at 222. The
                // algorithm byte then sits at 235 and the digest fills offsets 240 to 255.
                int digestLength = digest.Length;
                int paddingLength = 0;
                switch (hashKind)
                {
                    case LicenseKeyProvider.RsaPkcs1Provider.HashKind.NONE:
                        paddingLength = this.keyLength - 3 - digestLength;
                        break;
                    case LicenseKeyProvider.RsaPkcs1Provider.HashKind.MD2:
                    case LicenseKeyProvider.RsaPkcs1Provider.HashKind.MD4:
                    case LicenseKeyProvider.RsaPkcs1Provider.HashKind.MD5:
                        if (digestLength != 16)    // must only be called with 128 bit md5 hash
                            throw new System.ArgumentException(AccessPolicy.ResourceProvider.ch(34482));
                        paddingLength = this.keyLength - 3 - 34;
                        break;
                    case LicenseKeyProvider.RsaPkcs1Provider.HashKind.SHA1:
                        if (digestLength != 20)    // must only be called with 160 bit sha-1 hash
                            throw new System.ArgumentException(AccessPolicy.ResourceProvider.ch(34550));
                        paddingLength = this.keyLength - 3 - 35;
                        break;
                }
                // A HashKind outside the switch leaves paddingLength at 0 and fails here, as does
                // a key too short for the message.
                if (paddingLength < 8)
                    throw new System.ArgumentException(AccessPolicy.ResourceProvider.ch(34620));
                byte[] block = new byte[this.keyLength];
                block[0] = 0x00; // force decryption block to be < modulus
                block[1] = 0x01;
                for (int index = 0; index < paddingLength; index++)
                    block[index + 2] = 0xFF;
                block[paddingLength + 2] = 0x00;
                switch (hashKind)
                {
                    case LicenseKeyProvider.RsaPkcs1Provider.HashKind.NONE:
                        System.Array.Copy(digest, 0, block, paddingLength + 3, digestLength);
                        break;
                    case LicenseKeyProvider.RsaPkcs1Provider.HashKind.MD2:
                    case LicenseKeyProvider.RsaPkcs1Provider.HashKind.MD4:
                    case LicenseKeyProvider.RsaPkcs1Provider.HashKind.MD5:
                        System.Array.Copy(mdDigestHeader, 0, block, paddingLength + 3, 18);
                        // HashKind values 2, 4 and 5 are written as this byte, so those enum
                        // numbers must not change.
                        block[paddingLength + 3 + 13] = (byte)hashKind;
                        System.Array.Copy(digest, 0, block, paddingLength + 3 + 18, digestLength);
                        break;
                    case LicenseKeyProvider.RsaPkcs1Provider.HashKind.SHA1:
                        System.Array.Copy(sha1DigestHeader, 0, block, paddingLength + 3, 15);
                        System.Array.Copy(digest, 0, block, paddingLength + 3 + 15, digestLength);
                        break;
                }
                return this.PrivateDecryptRaw(block); // private key encryption
            }

            // PKCS v1.5 signature
            public bool VerifyHash(byte[] digest, string oid, byte[] signature)
            {
                // Maps the OID and checks the given digest against the signature; the digest is
                // not recomputed.
                LicenseKeyProvider.RsaPkcs1Provider.HashKind hashKind = this.ResolveHashAlgorithm(oid);
                return this.VerifyDigest(digest, signature, hashKind);
            }

            // PKCS v1.5 signature
            public bool VerifyDigest(byte[] digest, byte[] signature, LicenseKeyProvider.RsaPkcs1Provider.HashKind hashKind)
            {
                // A signature of the wrong length returns false before any arithmetic. The raw
                // public operation recovers the block, which must start with 00 01 and continue
                // with 0xFF bytes up to a zero. Any other byte before that zero ends the check
                // with false.
                int signatureLength = signature.Length;
                if (signatureLength != this.keyLength)
                    return false;
                byte[] block = this.PublicEncryptRaw(signature);
                if (block[0] != 0x00 || block[1] != 0x01) // Incorrect Signature
                    return false;
                int blockLength = block.Length;
                for (int index = 2; index < blockLength - 1; index++)
                {
                    byte value = block[index];
                    if (value == 0x00)
                    {
                        // start of message
                        index++;
                        int messageLength = blockLength - index;
                        // A 34-byte message is read as an MD-family DigestInfo, and the byte at
                        // offset 13 must equal hashKind's value. That byte is then zeroed so the
                        // rest compares against mdDigestHeader, which holds 0 there; only the
                        // local block changes.
                        if (messageLength == 34)
                        {
                            // md2, md4 or md5
                            if (block[index + 13] != (byte)hashKind)
                                return false;
                            block[index + 13] = (byte)0;
                            if (!this.BytesEqual(block, index, mdDigestHeader, 0, 18))
                                return false;
                            return this.BytesEqual(block, index + 18, digest, 0, 16);
                        }
                        // SHA-1 needs hashKind SHA1 and a 35-byte message: the 15-byte header
                        // followed by the 20-byte digest.
                        if (messageLength == 35 && hashKind == LicenseKeyProvider.RsaPkcs1Provider.HashKind.SHA1)
                        {
                            // sha-1
                            if (!this.BytesEqual(block, index, sha1DigestHeader, 0, 15))
                                return false;
                            return this.BytesEqual(block, index + 15, digest, 0, 20);
                        }
                        // With NONE, the message must be exactly the digest, byte for byte.
                        if (messageLength == digest.Length && hashKind == LicenseKeyProvider.RsaPkcs1Provider.HashKind.NONE)
                        {
                            // raw digest
                            return this.BytesEqual(block, index, digest, 0, messageLength);
                        }
                        return false;
                    }
                    else if (value != 0xff)
                    {
                        // should be 0xff
                        break;
                    }
                }
                return false;
            }

            /// <summary>
            /// Hashes the data with the supplied algorithm and signs the result. The algorithm's
            /// exact type must map to MD5 or SHA1 in GetHashKind.
            /// </summary>
            public byte[] SignData(byte[] data, System.Security.Cryptography.HashAlgorithm hashAlgorithm)
            {
                LicenseKeyProvider.RsaPkcs1Provider.HashKind hashKind = this.GetHashKind(hashAlgorithm);
                byte[] digest = hashAlgorithm.ComputeHash(data);
                return this.SignDigestPkcs1(digest, hashKind);
            }

            public bool VerifyData(byte[] data, System.Security.Cryptography.HashAlgorithm hashAlgorithm, byte[] signature)
            {
                LicenseKeyProvider.RsaPkcs1Provider.HashKind hashKind = this.GetHashKind(hashAlgorithm);
                byte[] digest = hashAlgorithm.ComputeHash(data);
                return this.VerifyDigest(digest, signature, hashKind);
            }

            /// <summary>
            /// The base class's EncryptValue and DecryptValue map straight to the raw operations,
            /// with no padding.
            /// </summary>
            public override byte[] EncryptValue(byte[] data)
            { return this.PublicEncryptRaw(data); }

            public override byte[] DecryptValue(byte[] data)
            { return this.PrivateDecryptRaw(data); }

            public override string KeyExchangeAlgorithm
            {
                get
                {
                    return AccessPolicy.ResourceProvider.ch(34652);
                }
            }
            public override string SignatureAlgorithm
            {
                get
                {
                    return AccessPolicy.ResourceProvider.ch(34686);
                }
            }
            /// <summary>
            /// The setter always throws, so the size is fixed by the constructor.
            /// </summary>
            public override int KeySize
            {
                get
                {
                    return this.keyLength * 8;
                }
                set
                {
                    throw new System.ArgumentException();
                }
            }

            // Protected Methods (1) 

            protected override void Dispose(bool disposing)
            {
                // Drops the references to all key components; afterwards every operation that
                // needs a component fails its null check.
                this.privateExponent = null;
                this.modulus = this.exponent = this.primeP = this.primeQ = this.exponentP = this.exponentQ = this.coefficient = null;
            }

            // Private Methods (5) 

            private bool BytesEqual(byte[] first, int firstOffset, byte[] second, int secondOffset, int count)
            {
                // No bounds checks are made here. Callers pass offsets and counts that fit, and an
                // overrun throws IndexOutOfRangeException.
                for (int index = 0; index < count; index++)
                    if (first[index + firstOffset] != second[index + secondOffset])
                        return false;
                return true;
            }

            /// <summary>
            /// Input already at least length bytes is returned as the same array, neither truncated
            /// nor copied.
            /// </summary>
            private byte[] PadLeft(byte[] data, int length)
            {
                int dataLength = data.Length;
                if (dataLength >= length)
                    return data;

                byte[] padded = new byte[length];
                int padding = length - dataLength;
                for (int index = 0; index < padding; index++)
                    padded[index] = 0;
                System.Array.Copy(data, 0, padded, padding, dataLength);
                return padded;
            }

            private string ToBase64(LicenseKeyProvider.LargeNumber value)
            {
                byte[] bytes = value.YZBFcqHGi();
                return System.Convert.ToBase64String(bytes);
            }

            private bool TryReadParameter(System.Xml.XmlReader reader, string elementName, string expectedName, ref LicenseKeyProvider.LargeNumber target)
            {
                // Returns false without reading when the name differs. On a match the Base64 text
                // is decoded, and malformed Base64 throws FormatException.
                if (string.Compare(elementName, expectedName, true) != 0)
                    return false;
                string text = reader.ReadString();
                byte[] bytes = System.Convert.FromBase64String(text);
                LicenseKeyProvider.LargeNumber value = new LicenseKeyProvider.LargeNumber(bytes);
                target = value;
                return true;
            }

            private LicenseKeyProvider.RsaPkcs1Provider.HashKind GetHashKind(System.Security.Cryptography.HashAlgorithm hashAlgorithm)
            {
                // Compares the runtime type exactly against two types resolved from handle
                // numbers. A subclass of either type does not match and ends in the
                // ArgumentException.
                System.Type algorithmType = hashAlgorithm.GetType();
                if (object.ReferenceEquals(algorithmType, System.Type.GetTypeFromHandle(Support.ResourceTypeProvider.e53w34m968awCm9P85taUZe(16777668))))
                {
                    return LicenseKeyProvider.RsaPkcs1Provider.HashKind.MD5;
                }
                if (object.ReferenceEquals(algorithmType, System.Type.GetTypeFromHandle(Support.ResourceTypeProvider.e53w34m968awCm9P85taUZe(16777748))))
                {
                    return LicenseKeyProvider.RsaPkcs1Provider.HashKind.SHA1;
                }
                throw new System.ArgumentException(AccessPolicy.ResourceProvider.ch(34774));
            }
            #endregion Methods 

            #region Enums (1) 

            /// <summary>
            /// MD2, MD4 and MD5 are written into, and compared against, byte 13 of the MD
            /// DigestInfo header. SHA1 and NONE select other block layouts.
            /// </summary>
            internal enum HashKind
            {
                NONE = 0,
                SHA1 = 1,
                MD2 = 2,
                MD4 = 4,
                MD5 = 5
            }

            #endregion Enums 
        }

        private partial class LargeNumber
        {
            #region Fields (2) 

            /// <summary>
            /// dataLength counts the words in use; the data array can be longer than that.
            /// </summary>
            private uint dataLength;
            private uint[] data;

            #endregion Fields 

            #region Constructors (3) 

            /// <summary>
            /// Allocates length zeroed words and counts all of them as in use.
            /// </summary>
            public LargeNumber(LicenseKeyProvider.LargeNumber.bg kind, uint length)
            {
                ControlBootstrap.ComponentInitializer.SLV0fFIsptsZtjvFft17();

                this.dataLength = 1u;
                this.data = new uint[(long)((ulong)length)];

                this.dataLength = length;
            }

            /// <summary>
            /// Clone gives the copy its own word array, so a later change to one number does not
            /// affect the other.
            /// </summary>
            public LargeNumber(LicenseKeyProvider.LargeNumber source)
            {
                ControlBootstrap.ComponentInitializer.SLV0fFIsptsZtjvFft17();

                this.dataLength = 1u;
                this.data = (uint[])source.data.Clone();
                this.dataLength = source.dataLength;
            }

            /// <summary>
            /// Copies the source's used words into a new array of length words; the rest stay zero.
            /// length must be at least source.dataLength, or the indexing throws. Example: three
            /// used words copied into length 8 leave words 3 to 7 zero.
            /// </summary>
            public LargeNumber(LicenseKeyProvider.LargeNumber source, uint length)
            {
                ControlBootstrap.ComponentInitializer.SLV0fFIsptsZtjvFft17();

                this.dataLength = 1u;

                this.data = new uint[(long)((ulong)length)];
                for (uint index = 0u; index < source.dataLength; index += 1u)
                    this.data[(int)index] = source.data[(int)index];
                this.dataLength = source.dataLength;
            }

            #endregion Constructors 
        }
    }
}
