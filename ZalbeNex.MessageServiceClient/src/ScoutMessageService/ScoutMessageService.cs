namespace ZalbeNex.MessageServiceClient.ScoutMessageService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ScoutMessageService.IScoutMessageService")]
    public interface IScoutMessageService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IScoutMessageService/CreateNewDevice", ReplyAction="http://tempuri.org/IScoutMessageService/CreateNewDeviceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IScoutMessageService/CreateNewDeviceFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        CreateNewDeviceResponse CreateNewDevice(CreateNewDeviceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IScoutMessageService/Login", ReplyAction="http://tempuri.org/IScoutMessageService/LoginResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IScoutMessageService/LoginFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        LoginResponse Login(LoginRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IScoutMessageService/GetContactList", ReplyAction="http://tempuri.org/IScoutMessageService/GetContactListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IScoutMessageService/GetContactListFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        GetContactListResponse GetContactList(GetContactListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IScoutMessageService/GetUserStatuses", ReplyAction="http://tempuri.org/IScoutMessageService/GetUserStatusesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IScoutMessageService/GetUserStatusesFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        GetUserStatusesResponse GetUserStatuses(GetUserStatusesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IScoutMessageService/AddMessage", ReplyAction="http://tempuri.org/IScoutMessageService/AddMessageResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IScoutMessageService/AddMessageFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        AddMessageResponse AddMessage(AddMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IScoutMessageService/GetMessagesByCode", ReplyAction="http://tempuri.org/IScoutMessageService/GetMessagesByCodeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IScoutMessageService/GetMessagesByCodeFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        GetMessagesByCodeResponse GetMessagesByCode(GetMessagesByCodeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IScoutMessageService/GetMessagesByDate", ReplyAction="http://tempuri.org/IScoutMessageService/GetMessagesByDateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IScoutMessageService/GetMessagesByDateFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        GetMessagesByDateResponse GetMessagesByDate(GetMessagesByDateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IScoutMessageService/SetStatus", ReplyAction="http://tempuri.org/IScoutMessageService/SetStatusResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IScoutMessageService/SetStatusFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        SetStatusResponse SetStatus(SetStatusRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IScoutMessageService/AddOrUpdateUser", ReplyAction="http://tempuri.org/IScoutMessageService/AddOrUpdateUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IScoutMessageService/AddOrUpdateUserFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        AddOrUpdateUserResponse AddOrUpdateUser(AddOrUpdateUserRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IScoutMessageService/DeleteUser", ReplyAction="http://tempuri.org/IScoutMessageService/DeleteUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IScoutMessageService/DeleteUserFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        DeleteUserResponse DeleteUser(DeleteUserRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IScoutMessageService/GetOwnUser", ReplyAction="http://tempuri.org/IScoutMessageService/GetOwnUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IScoutMessageService/GetOwnUserFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        GetOwnUserResponse GetOwnUser(GetOwnUserRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IScoutMessageService/AddOrUpdateGroup", ReplyAction="http://tempuri.org/IScoutMessageService/AddOrUpdateGroupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IScoutMessageService/AddOrUpdateGroupFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        AddOrUpdateGroupResponse AddOrUpdateGroup(AddOrUpdateGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IScoutMessageService/GetGroupByName", ReplyAction="http://tempuri.org/IScoutMessageService/GetGroupByNameResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IScoutMessageService/GetGroupByNameFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        GetGroupByNameResponse GetGroupByName(GetGroupByNameRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IScoutMessageService/AddUserToGroup", ReplyAction="http://tempuri.org/IScoutMessageService/AddUserToGroupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IScoutMessageService/AddUserToGroupFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        AddUserToGroupResponse AddUserToGroup(AddUserToGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IScoutMessageService/DeleteUserFromGroup", ReplyAction="http://tempuri.org/IScoutMessageService/DeleteUserFromGroupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IScoutMessageService/DeleteUserFromGroupFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        DeleteUserFromGroupResponse DeleteUserFromGroup(DeleteUserFromGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IScoutMessageService/AddTask", ReplyAction="http://tempuri.org/IScoutMessageService/AddTaskResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IScoutMessageService/AddTaskFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        AddTaskResponse AddTask(AddTaskRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IScoutMessageService/SetTaskState", ReplyAction="http://tempuri.org/IScoutMessageService/SetTaskStateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IScoutMessageService/SetTaskStateFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        SetTaskStateResponse SetTaskState(SetTaskStateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IScoutMessageService/SetTaskToUser", ReplyAction="http://tempuri.org/IScoutMessageService/SetTaskToUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IScoutMessageService/SetTaskToUserFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        SetTaskToUserResponse SetTaskToUser(SetTaskToUserRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IScoutMessageService/GetTaskByCode", ReplyAction="http://tempuri.org/IScoutMessageService/GetTaskByCodeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IScoutMessageService/GetTaskByCodeFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        GetTaskByCodeResponse GetTaskByCode(GetTaskByCodeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IScoutMessageService/GetTasks", ReplyAction="http://tempuri.org/IScoutMessageService/GetTasksResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IScoutMessageService/GetTasksFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        GetTasksResponse GetTasks(GetTasksRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IScoutMessageService/GetDbGuid", ReplyAction="http://tempuri.org/IScoutMessageService/GetDbGuidResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IScoutMessageService/GetDbGuidFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        GetDbGuidResponse GetDbGuid(GetDbGuidRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IScoutMessageService/AddTaskFromSharePoint", ReplyAction="http://tempuri.org/IScoutMessageService/AddTaskFromSharePointResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://tempuri.org/IScoutMessageService/AddTaskFromSharePointFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        AddTaskFromSharePointResponse AddTaskFromSharePoint(AddTaskFromSharePointRequest request);
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MessageType", Namespace="http://tempuri.org/")]
    public enum MessageType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Usual = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TaskCreate = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TaskStateChange = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TaskInfo = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ChangeUser = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TaskInputValue = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CallMe = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TaskSetToUser = 7,
        
        // The names that the client's callers (ZalbeNex.Wpf's message client) give these kinds, which the contract
        // (older) names otherwise: a chat message, a new task, a task's status changed, a message within a task, data
        // added to a task
        Chat = Usual,
        NewTask = TaskCreate,
        TaskStatus = TaskStateChange,
        TaskStatusChanged = TaskStateChange,
        UpdateTask = TaskStateChange,
        TaskMessage = TaskInfo,
        MessageToDispatcher = TaskInfo,
        TaskAdditional = TaskInputValue,
    }
}
