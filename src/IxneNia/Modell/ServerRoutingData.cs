/*
 * Describes an XML routing document for use with XmlSerializer. The root element is Markets, and
 * it holds repeated Market elements. Each Market carries a Typ attribute, its own repeated Host
 * elements and a MethodDestinations list. A Host pairs a Typ attribute with its element text. A
 * MethodDestination pairs a method attribute with a destination attribute. The classes only hold
 * data, so all structure comes from their XML attributes.
 */
namespace Carbon.IxneNia.Modell
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml.Serialization;

    /// <summary>
    /// ServerRoutingData has no members of its own and only groups the nested types, which are
    /// named through it, as in ServerRoutingData.Markets.
    /// </summary>
    public class ServerRoutingData {

        /// <summary>
        /// Markets is the only type here with XmlRoot. It maps to a document element named Markets
        /// with no XML namespace, and IsNullable=false means it is never written as a nil element.
        /// </summary>
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
        public class Markets {
            
            private MarketsMarket[] marketField;

            /// <summary>
            /// Because there is no XmlArray wrapper, each Market element sits directly under
            /// Markets, and all of them are gathered into this array in document order.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("Market")]
            public MarketsMarket[] Market {
                get {
                    return this.marketField;
                }
                set {
                    this.marketField = value;
                }
            }
        }
        
        /// <summary>
        /// AnonymousType=true keeps these classes from emitting a named schema type, so they
        /// describe element content only and are not root documents.
        /// </summary>
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        public class MarketsMarket {
            
            private MarketsMarketHost[] hostField;

            private MarketsMarketMethodDestination[] methodDestinationsField;

            private string typField;
            
            /// <summary>
            /// Like Market under Markets, each Host element appears directly inside Market with no
            /// wrapping element.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("Host")]
            public MarketsMarketHost[] Host {
                get {
                    return this.hostField;
                }
                set {
                    this.hostField = value;
                }
            }
            
            /// <summary>
            /// XmlArrayItem makes MethodDestinations a wrapper element that holds MethodDestination
            /// children. With IsNullable=false, a null entry in the array is left out rather than
            /// written as a nil element.
            /// </summary>
            [System.Xml.Serialization.XmlArrayItemAttribute("MethodDestination", IsNullable=false)]
            public MarketsMarketMethodDestination[] MethodDestinations {
                get {
                    return this.methodDestinationsField;
                }
                set {
                    this.methodDestinationsField = value;
                }
            }
            
            /// <summary>
            /// Typ is read from an attribute on the Market element itself, not from a child
            /// element.
            /// </summary>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string Typ {
                get {
                    return this.typField;
                }
                set {
                    this.typField = value;
                }
            }
        }
        
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        public class MarketsMarketHost {
            
            private string typField;
            
            private string valueField;
            
            /// <summary>
            /// For a Host element with a Typ attribute and some text content, Typ receives the
            /// attribute and Value receives the text.
            /// </summary>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string Typ {
                get {
                    return this.typField;
                }
                set {
                    this.typField = value;
                }
            }
            
            /// <summary>
            /// XmlText maps the element's character content to Value, so a Host has no child
            /// elements, only this text.
            /// </summary>
            [System.Xml.Serialization.XmlTextAttribute()]
            public string Value {
                get {
                    return this.valueField;
                }
                set {
                    this.valueField = value;
                }
            }
        }
        
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        public class MarketsMarketMethodDestination {
            
            private string methodField;
            
            private string destinationField;
            
            /// <summary>
            /// XmlAttribute takes the member name, so the lowercase property names become the
            /// attribute names method and destination exactly as spelled here.
            /// </summary>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string method {
                get {
                    return this.methodField;
                }
                set {
                    this.methodField = value;
                }
            }
            
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string destination {
                get {
                    return this.destinationField;
                }
                set {
                    this.destinationField = value;
                }
            }
        }
    }
}
