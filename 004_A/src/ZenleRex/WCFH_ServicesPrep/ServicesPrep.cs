using System.Web.Services;
using System.Web.Services.Protocols;

namespace ZenleRex.WCFH_ServicesPrep
{
    /// <summary>
    /// Client of the preparers' transmission web service (SOAP); C is the service's address, which the
    /// caller sets.
    /// </summary>
    [WebServiceBinding(Name = "ServicesPrepSoap")]
    public class ServicesPrep : SoapHttpClientProtocol
    {
        public string C { get { return Url; } set { Url = value; } }

        /// <summary>Sends a return; the confirmation and the return code come back by reference.</summary>
        [SoapDocumentMethod]
        public string TransmettreDeclarationPrepTedi(string numeroPreparateur, string motDePasse, string langue, string typeDeclaration, string declaration, ref string numeroConfirmation, ref string codeRetour)
        {
            object[] results = Invoke("TransmettreDeclarationPrepTedi", new object[] { numeroPreparateur, motDePasse, langue, typeDeclaration, declaration, numeroConfirmation, codeRetour });
            numeroConfirmation = (string)results[1];
            codeRetour = (string)results[2];
            return (string)results[0];
        }
    }
}
