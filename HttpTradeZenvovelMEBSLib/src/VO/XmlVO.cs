/*
 * Converts the protocol objects to and from XML by reflection and posts them to the trading server
 * over HTTP. ToXml names the root after the object's class and writes each private instance field
 * as a child element, recursing into nested objects and lists. FromXml looks up the class named by
 * the root element in this namespace, creates it, and fills its fields through Read.
 * HTTPCommunicate uses this pair for one request and reply, returning null on any failure or on a
 * reply of the wrong class.
 */
using System;
using System.Collections;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

namespace HttpTrade.Zenvovel.MEBS.VO
{
    /// <summary>
    /// 协议对象与XML互转：根元素为类名，每个私有字段一个子元素（元素名为字段名）
    /// </summary>
    public static class XmlVO
    {
        private const BindingFlags flg = BindingFlags.NonPublic | BindingFlags.Instance;
        public static string ToXml(object vo)
        {
            return Write(vo.GetType().Name, vo).ToString();
        }
        public static object FromXml(string xml)
        {
            XElement root = XElement.Parse(xml);
            // The class is found only in this assembly and namespace, so an unknown root name
            // yields null instead of an exception.
            Type t = typeof(XmlVO).Assembly.GetType(typeof(XmlVO).Namespace + "." + root.Name.LocalName);
            return t == null ? null : Read(Activator.CreateInstance(t), root);
        }
        private static XElement Write(string name, object vo)
        {
            XElement e = new XElement(name);
            foreach (FieldInfo f in vo.GetType().GetFields(flg))
            {
                object v = f.GetValue(vo);
                // Null fields are written as empty elements, so on reading they come back as empty
                // strings, not null.
                if (v is string || v == null)
                    e.Add(new XElement(f.Name, v ?? ""));
                else if (v is IList)
                    e.Add(new XElement(f.Name, ((IList)v).Cast<object>().Select(i => Write(i.GetType().Name, i))));
                else
                    e.Add(Write(f.Name, v));
            }
            return e;
        }
        private static object Read(object vo, XElement e)
        {
            foreach (FieldInfo f in vo.GetType().GetFields(flg))
            {
                XElement c = e.Element(f.Name);
                if (c == null)
                    continue;
                if (f.FieldType == typeof(string))
                    f.SetValue(vo, c.Value);
                else if (typeof(IList).IsAssignableFrom(f.FieldType))
                {
                    IList list = (IList)f.GetValue(vo);
                    foreach (XElement i in c.Elements())
                        list.Add(Read(Activator.CreateInstance(f.FieldType.GetGenericArguments()[0]), i));
                }
                else
                    Read(f.GetValue(vo), c);
            }
            return vo;
        }
    }
    /// <summary>
    /// 以XML(UTF-8)方式向交易服务器提交请求，返回对应的应答对象，失败返回null
    /// </summary>
    public class HTTPCommunicate
    {
        private string url;
        public HTTPCommunicate(string url)
        {
            this.url = url;
        }
        public object commuteBYVO(object request)
        {
            try
            {
                using (WebClient wc = new WebClient())
                {
                    wc.Encoding = Encoding.UTF8;
                    wc.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
                    object r = XmlVO.FromXml(wc.UploadString(url, XmlVO.ToXml(request)));
                    // A reply is accepted only when its class name is the request name with
                    // "ReqVO" swapped for "RepVO", so OrderReqVO accepts only an OrderRepVO.
                    return r != null && r.GetType().Name == request.GetType().Name.Replace("ReqVO", "RepVO") ? r : null;
                }
            }
            catch
            {
                return null;
            }
        }
    }
}
