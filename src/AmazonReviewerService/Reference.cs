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
