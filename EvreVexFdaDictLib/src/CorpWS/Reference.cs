/*
 * Blocking SOAP client for a service of corporation lookups: record counts, paged data, single
 * records and class lists. Every method packs its arguments into an object array in signature
 * order, calls the inherited Invoke, and casts the first element of the returned array to its own
 * return type. Nothing in the constructor sets an endpoint, so Url has to be assigned before the
 * first call. Faults and transport errors are thrown from Invoke, and no method here catches them.
 */
namespace EvreVex.FdaDictLib.CorpWS {
    using System.Data;
    
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Web.Services.WebServiceBindingAttribute(Name="CorpWSSoap", Namespace="http://tempuri.org/")]
    public partial class CorpWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public CorpWS() {
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCorpSumLine", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetCorpSumLine(string userToken, int corpClass, string licNo, string inputCode) {
            // Invoke pairs this array with the method's parameters by position, so reordering
            // either side sends values under the wrong element names.
            object[] results = this.Invoke("GetCorpSumLine", new object[] {
                        userToken,
                        corpClass,
                        licNo,
                        inputCode});
            // The single return value is unboxed to int; a fault never reaches this line because
            // Invoke has already thrown.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCorpPageData", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GetCorpPageData(string userToken, int pageNum, int pageRow, int corpClass, string licNo, string inputCode) {
            // pageNum and pageRow are forwarded unchecked, so zero or negative values reach the
            // service as given.
            object[] results = this.Invoke("GetCorpPageData", new object[] {
                        userToken,
                        pageNum,
                        pageRow,
                        corpClass,
                        licNo,
                        inputCode});
            // The base64Binary return attribute has the serializer decode the element into bytes;
            // an absent or nil element leaves a null array, which callers must check.
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCorpInfo1", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GetCorpInfo1(string userToken, int corpId) {
            object[] results = this.Invoke("GetCorpInfo1", new object[] {
                        userToken,
                        corpId});
            // corpId is sent as a plain int; no lookup or range check happens on this side.
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCorpInfo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GetCorpInfo(string userToken, int corpClass, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<int> isNative) {
            // isNative is nullable and its element is marked IsNullable, so a null value is sent
            // as an explicit nil element instead of being left out.
            object[] results = this.Invoke("GetCorpInfo", new object[] {
                        userToken,
                        corpClass,
                        isNative});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCorpClass", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataSet GetCorpClass(string userToken) {
            // The reply carries the DataSet's schema along with its rows, so the tables and
            // columns returned are whatever the service writes.
            object[] results = this.Invoke("GetCorpClass", new object[] {
                        userToken});
            return ((DataSet)(results[0]));
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCorpClassDic", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataSet GetCorpClassDic(string userToken) {
            // Same shape as GetCorpClass, only the operation name differs; both take just the
            // token.
            object[] results = this.Invoke("GetCorpClassDic", new object[] {
                        userToken});
            return ((DataSet)(results[0]));
        }
    }
}
