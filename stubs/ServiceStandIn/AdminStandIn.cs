// Stand-in for the admin (licence) service OBVILIO: not the real server. It always refuses: every
// operation answers false, so sign-in and every calculation stop at the program's own check.
using System.Xml.Linq;

namespace ServiceStandIn
{
    public static class AdminStandIn
    {
        public const string Ns = "http://distcalc.zalsano.co.jp/DCADMIN";

        const string Refusal = "管理サービスのスタンドインです。ユーザ情報の確認はできません。";

        /// <summary>
        /// Answers {op}Response with {op}Result = false. The request's parameters come back as they were
        /// sent (so the ref parameters of value type deserialize), with any message parameter set to the
        /// refusal text.
        /// </summary>
        public static XElement Handle(XElement op)
        {
            XNamespace ns = Ns;
            var response = new XElement(ns + (op.Name.LocalName + "Response"),
                new XElement(ns + (op.Name.LocalName + "Result"), "false"));
            foreach (var p in op.Elements())
            {
                var copy = new XElement(p);
                if (p.Name.LocalName == "ResultMessage" || p.Name.LocalName == "errorMessage")
                    copy.Value = Refusal;
                response.Add(copy);
            }
            return response;
        }
    }
}
