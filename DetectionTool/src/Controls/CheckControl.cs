/*
 * Checks whether the signing, decryption and key components named in configuration are registered
 * COM classes, reports their versions and looks for root certificates in the current user's store.
 * Instance builds one object on first use, choosing a DetectionTool.Controls subclass named by
 * CheckCertificates.Instance.GetSignatureType(), so the certificate singleton is created first.
 * Subclasses override GetDeviceNum and IsShowRoot for their signing product.
 */
using System;

using System.Security.Cryptography.X509Certificates;



using DetectionTool.Bizlogic;
using DetectionTool.Certificates;

using System.Reflection;
using System.Windows.Forms;

namespace DetectionTool.Controls
{
    public class CheckControl
    {
        private static CheckControl m_Instance = null;

        public static CheckControl Instance
        {
            get
            {
                if (m_Instance == null)
                {

                    Assembly asm = Assembly.GetExecutingAssembly();

                    string CA_Province = CheckCertificates.Instance.GetSignatureType();

                    string className = "DetectionTool.Controls." + CA_Province;

                    Type t = asm.GetType(className);

                    if (t != null)
                    {
                        m_Instance = Activator.CreateInstance(t) as CheckControl;//加载子类
                    }
                    else {

                        m_Instance = new CheckControl();//加载基类
                    }
                }

                return CheckControl.m_Instance;
            }
        }
        protected Ini ini = new Ini();

        private bool Check(string Name)
        {
            // ProgIDs come from config keys ProgID01 (signature), ProgID02 (decryption object) and
            // ProgID03 (key object); an empty entry counts as not installed. The ProgID is
            // converted by CLSID.CLSIDFromProgID, and any non-zero GUID counts as registered.
            string ProgID = ini.GetConfig(Name);
            if (ProgID != "")
            {
                Guid clsid = new Guid();
                CLSID.CLSIDFromProgID(ProgID, out clsid);//获取CLSID

                if (clsid.ToString() != "00000000-0000-0000-0000-000000000000")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
                return false;
        }

        private string GetVersion(string Name) 
        {
            string ProgID = ini.GetConfig(Name);
            if (ProgID != "")
            {
                Guid clsid = new Guid();
                CLSID.CLSIDFromProgID(ProgID, out clsid);//获取CLSID

                if (clsid.ToString() != "00000000-0000-0000-0000-000000000000")
                {
                    // Same lookup as Check, but the GUID string is passed to CLSID.GetVersion;
                    // every failure path returns an empty string.
                    return CLSID.GetVersion(clsid.ToString());
                }
                else
                {
                    return "";
                }
            }
            else
                return "";
        }

        public virtual bool CheckSignature()
        {
            return Check("ProgID01");
        }

        public virtual string GetSignatureVersion()
        {
            return GetVersion("ProgID01");
        }

        public virtual bool CheckDecryptObj()
        {
            return Check("ProgID02");
        }

        public virtual string GetDecryptObjVersion()
        {
            return GetVersion("ProgID02");
        }

        public virtual bool CheckKeyObj()
        {
            return Check("ProgID03");
        }

        public virtual string GetKeyObjVersion()
        {
            return GetVersion("ProgID03");
        }

        /// <summary>
        /// 子类重载这个方法
        /// </summary>
        public virtual bool IsShowRoot()
        {
            return true;
        }


        public virtual bool CheckRoot(string RootName)
        {
            X509Store store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);

            foreach (X509Certificate2 certificate in store.Certificates)
            {
                // Matches when RootName appears in the Subject after its first character; the
                // first match closes the store and ends the search.
                if (certificate.Subject.IndexOf(RootName) > 0)
                {
                    store.Close();
                    return true;
                }
            }

            store.Close();
            return false;
        }


        public virtual string GetDeviceNum()
        {
            // The base class reads no device; subclasses that talk to a signing device override
            // this to return its serial number.
            return "";
        }

    }
}
