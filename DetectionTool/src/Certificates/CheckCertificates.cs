/*
 * Runs a set of CA self-tests through AlvoRioCA: initialisation, certificate init, encryption, a
 * decrypt round trip, signing and verification. It also reads the expiry of the user's personal
 * certificate from the Windows store. Instance creates one object on first use, choosing a
 * subclass named by the "地区" app setting so a region can override any virtual check, and caches it
 * for the process. Settings such as CAType, PersonalCA, UseCAName and SignatureName come from the
 * Ini object each instance holds.
 */
using System;

using System.Security.Cryptography.X509Certificates;


using DetectionTool.Controls;

using DetectionTool.Bizlogic;
using System.Configuration;

using System.Reflection;

namespace DetectionTool.Certificates
{
    public class CheckCertificates
    {
        public static CheckCertificates Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    Assembly asm = Assembly.GetExecutingAssembly();

                    string CA_Province = ConfigurationManager.AppSettings["地区"];

                    string className = "DetectionTool.Certificates." + CA_Province;

                    Type t = asm.GetType(className);

                    // A missing "地区" setting yields the name "DetectionTool.Certificates.", which
                    // resolves to no type, so the base class is used. A named type that does not
                    // derive from CheckCertificates makes the as-cast return null.
                    if (t != null)
                    {
                        m_Instance = Activator.CreateInstance(t) as CheckCertificates;//加载子类
                    }
                    else
                    {
                        m_Instance = new CheckCertificates();//加载基类
                    }
                }

                return CheckCertificates.m_Instance;
            }
        }

        private static CheckCertificates m_Instance = null;

        protected Ini ini = new Ini();

        protected string EncryptData = "MTIzNDU2Nzg5MDEyMzQ1Njc4OTAxMjM0NTY3ODkwMTIzNDU2Nzg5MDEyMzQ1Njc4OTAxMjM0NTY3ODkwMTIzNDU2Nzg5MDEyMzQ1Njc4OTAxMjM0NTY3ODkwMTIzNDU2Nzg5MDEyMzQ1Njc4OTAxMjM0NTY3ODkwMTIzNDU2Nzg=";



        protected string SignData = "MQ==";



        public virtual string GetCAType() {
            return ini.GetConfig("UseCAName");
        }

        /// <summary>
        /// Not virtual; CheckControl.Instance reads this value to pick its own subclass.
        /// </summary>
        public string GetSignatureType() {
            return ini.GetConfig("SignatureName");
        }

        

        //检查CA证书是否安装，并检查证书有效期
        public virtual DateTime? GetValidateDate()
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);

            // Returns NotAfter of the first certificate whose Issuer contains one of the
            // comma-separated PersonalCA names at a position after the first character, or null
            // when none does. With PersonalCA "A,B" both names are tried against each certificate
            // in store order.
            foreach (X509Certificate2 certificate in store.Certificates)
            {
                string PersonalCA = ini.GetConfig("PersonalCA");

                string[] array = PersonalCA.Split(',');
                if (array.Length > 1)
                {
                    for (int i = 0; i <= array.Length - 1; i++)
                    {
                        if (certificate.Issuer.IndexOf(array[i]) > 0)
                        {
                            store.Close();
                            return certificate.NotAfter;
                        }
                    }
                }
                else
                {
                    if (certificate.Issuer.IndexOf(PersonalCA) > 0)
                    {
                        store.Close();
                        return certificate.NotAfter;
                    }
                }
            }

            store.Close();
            return null;
        }

        public virtual bool CheckInit()
        {               
            // int.Parse throws when CAType is missing or not a number; CAInit must return 1 for
            // success.
            int CAType = int.Parse(ini.GetConfig("CAType"));
            return AlvoRioCA.CAInit(CAType) == 1;
        }

        public virtual bool CheckCertInit()
        {
            return AlvoRioCA.EpCertInit(0,"","")== 1;
        }

        public virtual bool CheckEncrypt()
        {
            // A non-empty ciphertext counts as success. CheckDecrypt below encrypts again and
            // passes only when decryption returns exactly EncryptData.
            return AlvoRioCA.GetEncryptSK(EncryptData, "") != "";
        }

        public virtual bool CheckDecrypt()
        {
            return AlvoRioCA.GetDecryptSK(AlvoRioCA.GetEncryptSK(EncryptData, "")) == EncryptData;
        }

        public virtual bool CheckSignData()
        {
            return AlvoRioCA.EpSignData(SignData, 0) != "";
        }

        public virtual bool CheckVerifyData()
        {
            // Signs SignData again and verifies that signature with the context from
            // GetCertConext; any answer other than "0" counts as verified.
            return AlvoRioCA.EpDataVerify(SignData, AlvoRioCA.GetCertConext(), AlvoRioCA.EpSignData(SignData, 0), 0, "", 0, 0) != "0";
        }

        public virtual string GetCertTime()
        {
            return AlvoRioCA.GetCertValidDate();
        }
    }
}
