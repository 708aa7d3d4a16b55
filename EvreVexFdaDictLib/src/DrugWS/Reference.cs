/*
 * Client proxy for a SOAP web service that serves drug dictionary data. Every method follows one
 * pattern: it packs its arguments into an object array in parameter order, passes that array with
 * the operation name to the base class's Invoke, and casts element zero of the result. Results
 * marked base64Binary come back as byte arrays that the XML serializer has already decoded from
 * base64 text. The constructor sets no endpoint, so Invoke posts to whatever Url the instance
 * holds. Each call is synchronous and blocks until the service replies or fails.
 */
namespace EvreVex.FdaDictLib.DrugWS {
    
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Web.Services.WebServiceBindingAttribute(Name="DrugWSSoap", Namespace="http://tempuri.org/")]
    public partial class DrugWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public DrugWS() {
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPhamShapeDataSet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GetPhamShapeDataSet(string userToken) {
            // Invoke finds the method's metadata by this name, so it must match the method's own
            // name. A SOAP fault from the service comes back as an exception here, not as a return
            // value.
            object[] results = this.Invoke("GetPhamShapeDataSet", new object[] {
                        userToken});
            // The result array holds the return value first, followed by any out parameters, and
            // these methods have none.
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPhamUnitDataSet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GetPhamUnitDataSet(string userToken) {
            object[] results = this.Invoke("GetPhamUnitDataSet", new object[] {
                        userToken});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPhamSpecSumLine", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetPhamSpecSumLine(string userToken, string phamName, string phamCode, string tradeName, string tradeCode, string passNo, int funClassId, int corpId) {
            // The wrapped style sends each argument as a child element named after its parameter,
            // in the order of this array, so the array must list them in the declared order.
            object[] results = this.Invoke("GetPhamSpecSumLine", new object[] {
                        userToken,
                        phamName,
                        phamCode,
                        tradeName,
                        tradeCode,
                        passNo,
                        funClassId,
                        corpId});
            // The boxed value is unboxed straight to int, so its runtime type must be exactly int.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPhamSpecPageData", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GetPhamSpecPageData(string userToken, int pageNum, int pageRow, string phamName, string phamCode, string tradeName, string tradeCode, string passNo, int funClassId, int corpId) {
            // The two paging arguments come after the token, followed by the same seven filters
            // that GetPhamSpecSumLine takes after its token.
            object[] results = this.Invoke("GetPhamSpecPageData", new object[] {
                        userToken,
                        pageNum,
                        pageRow,
                        phamName,
                        phamCode,
                        tradeName,
                        tradeCode,
                        passNo,
                        funClassId,
                        corpId});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPhamSpecFunc", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GetPhamSpecFunc(string userToken, int specId) {
            // The specId goes out as a plain int element next to the token.
            object[] results = this.Invoke("GetPhamSpecFunc", new object[] {
                        userToken,
                        specId});
            return ((byte[])(results[0]));
        }
    }
}
