namespace MailXaminerAmazonReviewerClient.AmazonReviewerService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Conjunction", Namespace="http://schemas.datacontract.org/2004/07/PrinoVex.Data.Base")]
    public enum Conjunction : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AND = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OR = 1,
    }
}


namespace MailXaminerAmazonReviewerClient.AmazonReviewerService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="AmazonReviewerService.IReviewService")]
    public interface IReviewService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReviewService/GetData", ReplyAction="http://tempuri.org/IReviewService/GetDataResponse")]
        string GetData(int value);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReviewService/GetDataUsingDataContract", ReplyAction="http://tempuri.org/IReviewService/GetDataUsingDataContractResponse")]
        MailXaminerAmazonReviewerClient.AmazonReviewerService.CompositeType GetDataUsingDataContract(MailXaminerAmazonReviewerClient.AmazonReviewerService.CompositeType composite);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReviewService/Search", ReplyAction="http://tempuri.org/IReviewService/SearchResponse")]
        System.Data.DataTable Search(out string ErrorCode, string UserName, string UserPass, string TargetObject, string[] FieldsList, MailXaminerAmazonReviewerClient.AmazonReviewerService.Filter[] FilterCondition, MailXaminerAmazonReviewerClient.AmazonReviewerService.OrderBy[] OrderByList, int MaximumItems, ulong StartItemIndex);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReviewService/Add", ReplyAction="http://tempuri.org/IReviewService/AddResponse")]
        string Add(string UserName, string UserPass, string TargetObject, MailXaminerAmazonReviewerClient.AmazonReviewerService.FieldValues[] FieldValueList);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReviewService/AddAndGetID", ReplyAction="http://tempuri.org/IReviewService/AddAndGetIDResponse")]
        string AddAndGetID(out ulong id, string UserName, string UserPass, string TargetObject, MailXaminerAmazonReviewerClient.AmazonReviewerService.FieldValues[] FieldValueList);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReviewService/Delete", ReplyAction="http://tempuri.org/IReviewService/DeleteResponse")]
        string Delete(string UserName, string UserPass, string TargetObject, MailXaminerAmazonReviewerClient.AmazonReviewerService.Filter[] FilterCondition);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReviewService/Update", ReplyAction="http://tempuri.org/IReviewService/UpdateResponse")]
        string Update(string UserName, string UserPass, string TargetObject, MailXaminerAmazonReviewerClient.AmazonReviewerService.FieldValues[] FieldValueList, MailXaminerAmazonReviewerClient.AmazonReviewerService.Filter[] FilterCondition);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReviewService/SelectQueryTransaction", ReplyAction="http://tempuri.org/IReviewService/SelectQueryTransactionResponse")]
        System.Data.DataSet SelectQueryTransaction(out string Errors, string UserName, string UserPass, MailXaminerAmazonReviewerClient.AmazonReviewerService.SelectOperationParam[] parameters);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReviewService/AddInTransaction", ReplyAction="http://tempuri.org/IReviewService/AddInTransactionResponse")]
        string AddInTransaction(out string Errors, string UserName, string UserPass, MailXaminerAmazonReviewerClient.AmazonReviewerService.InsertOperationParam[] parameters);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IReviewService/AddAndGetIDsInTransaction", ReplyAction="http://tempuri.org/IReviewService/AddAndGetIDsInTransactionResponse")]
        string AddAndGetIDsInTransaction(out ulong[] Ids, out string Errors, string UserName, string UserPass, MailXaminerAmazonReviewerClient.AmazonReviewerService.InsertOperationParam[] parameters);
    }
}




namespace MailXaminerAmazonReviewerClient.AmazonReviewerService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Operator", Namespace="http://schemas.datacontract.org/2004/07/PrinoVex.Data.Base")]
    public enum Operator : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EQUALTO = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LIKE = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NOTLIKE = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GREATERTHAN = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LESSTHAN = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NOTEQUALTO = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GREATERTHANEQUALTO = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LESSTHANEQUALTO = 7,
    }
}


namespace MailXaminerAmazonReviewerClient.AmazonReviewerService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Order", Namespace="http://schemas.datacontract.org/2004/07/PrinoVex.Data.Base")]
    public enum Order : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ASC = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DESC = 1,
    }
}


namespace MailXaminerAmazonReviewerClient.AmazonReviewerService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CompositeType", Namespace="http://schemas.datacontract.org/2004/07/PrinoVex.Data.Base")]
    public partial class CompositeType : object {
    }
}


namespace MailXaminerAmazonReviewerClient.AmazonReviewerService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Filter", Namespace="http://schemas.datacontract.org/2004/07/PrinoVex.Data.Base")]
    public partial class Filter : object {
        
        private MailXaminerAmazonReviewerClient.AmazonReviewerService.Conjunction ConjunctionField;
        
        private string FieldNameField;
        
        private MailXaminerAmazonReviewerClient.AmazonReviewerService.Operator OperatorField;
        
        private object ValueField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MailXaminerAmazonReviewerClient.AmazonReviewerService.Conjunction Conjunction {
            get {
                return this.ConjunctionField;
            }
            set {
                this.ConjunctionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FieldName {
            get {
                return this.FieldNameField;
            }
            set {
                this.FieldNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MailXaminerAmazonReviewerClient.AmazonReviewerService.Operator Operator {
            get {
                return this.OperatorField;
            }
            set {
                this.OperatorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object Value {
            get {
                return this.ValueField;
            }
            set {
                this.ValueField = value;
            }
        }
    }
}


namespace MailXaminerAmazonReviewerClient.AmazonReviewerService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OrderBy", Namespace="http://schemas.datacontract.org/2004/07/PrinoVex.Data.Base")]
    public partial class OrderBy : object {
    }
}


namespace MailXaminerAmazonReviewerClient.AmazonReviewerService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FieldValues", Namespace="http://schemas.datacontract.org/2004/07/PrinoVex.Data.Base")]
    public partial class FieldValues : object {
        
        private string FieldNameField;
        
        private object ValueField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FieldName {
            get {
                return this.FieldNameField;
            }
            set {
                this.FieldNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object Value {
            get {
                return this.ValueField;
            }
            set {
                this.ValueField = value;
            }
        }
    }
}


namespace MailXaminerAmazonReviewerClient.AmazonReviewerService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SelectOperationParam", Namespace="http://schemas.datacontract.org/2004/07/PrinoVex.Data.Base")]
    public partial class SelectOperationParam : object {
        
        private string[] FieldsListField;
        
        private MailXaminerAmazonReviewerClient.AmazonReviewerService.Filter[] FilterConditionField;
        
        private string TargetObjectField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] FieldsList {
            get {
                return this.FieldsListField;
            }
            set {
                this.FieldsListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MailXaminerAmazonReviewerClient.AmazonReviewerService.Filter[] FilterCondition {
            get {
                return this.FilterConditionField;
            }
            set {
                this.FilterConditionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TargetObject {
            get {
                return this.TargetObjectField;
            }
            set {
                this.TargetObjectField = value;
            }
        }
    }
}


namespace MailXaminerAmazonReviewerClient.AmazonReviewerService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="InsertOperationParam", Namespace="http://schemas.datacontract.org/2004/07/PrinoVex.Data.Base")]
    public partial class InsertOperationParam : object {
        
        private MailXaminerAmazonReviewerClient.AmazonReviewerService.FieldValues[] FieldValueListField;
        
        private string TargetObjectField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MailXaminerAmazonReviewerClient.AmazonReviewerService.FieldValues[] FieldValueList {
            get {
                return this.FieldValueListField;
            }
            set {
                this.FieldValueListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TargetObject {
            get {
                return this.TargetObjectField;
            }
            set {
                this.TargetObjectField = value;
            }
        }
    }
}


namespace MailXaminerAmazonReviewerClient.AmazonReviewerService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class ReviewServiceClient : System.ServiceModel.ClientBase<MailXaminerAmazonReviewerClient.AmazonReviewerService.IReviewService>, MailXaminerAmazonReviewerClient.AmazonReviewerService.IReviewService {
        
        public ReviewServiceClient() {
        }
        
        public string GetData(int value) {
            return base.Channel.GetData(value);
        }
        
        public MailXaminerAmazonReviewerClient.AmazonReviewerService.CompositeType GetDataUsingDataContract(MailXaminerAmazonReviewerClient.AmazonReviewerService.CompositeType composite) {
            return base.Channel.GetDataUsingDataContract(composite);
        }
        
        public System.Data.DataTable Search(out string ErrorCode, string UserName, string UserPass, string TargetObject, string[] FieldsList, MailXaminerAmazonReviewerClient.AmazonReviewerService.Filter[] FilterCondition, MailXaminerAmazonReviewerClient.AmazonReviewerService.OrderBy[] OrderByList, int MaximumItems, ulong StartItemIndex) {
            return base.Channel.Search(out ErrorCode, UserName, UserPass, TargetObject, FieldsList, FilterCondition, OrderByList, MaximumItems, StartItemIndex);
        }
        
        public string Add(string UserName, string UserPass, string TargetObject, MailXaminerAmazonReviewerClient.AmazonReviewerService.FieldValues[] FieldValueList) {
            return base.Channel.Add(UserName, UserPass, TargetObject, FieldValueList);
        }
        
        public string AddAndGetID(out ulong id, string UserName, string UserPass, string TargetObject, MailXaminerAmazonReviewerClient.AmazonReviewerService.FieldValues[] FieldValueList) {
            return base.Channel.AddAndGetID(out id, UserName, UserPass, TargetObject, FieldValueList);
        }
        
        public string Delete(string UserName, string UserPass, string TargetObject, MailXaminerAmazonReviewerClient.AmazonReviewerService.Filter[] FilterCondition) {
            return base.Channel.Delete(UserName, UserPass, TargetObject, FilterCondition);
        }
        
        public string Update(string UserName, string UserPass, string TargetObject, MailXaminerAmazonReviewerClient.AmazonReviewerService.FieldValues[] FieldValueList, MailXaminerAmazonReviewerClient.AmazonReviewerService.Filter[] FilterCondition) {
            return base.Channel.Update(UserName, UserPass, TargetObject, FieldValueList, FilterCondition);
        }
        
        public System.Data.DataSet SelectQueryTransaction(out string Errors, string UserName, string UserPass, MailXaminerAmazonReviewerClient.AmazonReviewerService.SelectOperationParam[] parameters) {
            return base.Channel.SelectQueryTransaction(out Errors, UserName, UserPass, parameters);
        }
        
        public string AddInTransaction(out string Errors, string UserName, string UserPass, MailXaminerAmazonReviewerClient.AmazonReviewerService.InsertOperationParam[] parameters) {
            return base.Channel.AddInTransaction(out Errors, UserName, UserPass, parameters);
        }
        
        public string AddAndGetIDsInTransaction(out ulong[] Ids, out string Errors, string UserName, string UserPass, MailXaminerAmazonReviewerClient.AmazonReviewerService.InsertOperationParam[] parameters) {
            return base.Channel.AddAndGetIDsInTransaction(out Ids, out Errors, UserName, UserPass, parameters);
        }
    }
}
